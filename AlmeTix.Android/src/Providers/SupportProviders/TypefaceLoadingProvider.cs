/*
 * Loads typefaces from the app's assets and caches each one by its asset path under a lock, so
 * concurrent callers share one Typeface per path. Disposing releases every cached typeface and
 * empties the cache.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class TypefaceLoadingProvider : ITypefaceLoadingProvider, IDisposable
    {
        private readonly Context context;

        private bool isDisposed;

        private readonly IDictionary<string, Typeface> cachedTypefaces = new Dictionary<string, Typeface>();
        private readonly object cacheLock = new object();

        public TypefaceLoadingProvider(Context context)
        {
            this.context = context;
        }

        public Typeface GetFont(string typefacePath)
        {
            lock (cacheLock)
            {
                // A null path makes the dictionary lookup throw ArgumentNullException. Each path
                // is loaded at most once, and later calls reuse the first result.
                if (!cachedTypefaces.TryGetValue(typefacePath, out Typeface typeface))
                {
                    typeface = LoadTypeface(context, typefacePath);
                    cachedTypefaces.Add(typefacePath, typeface);
                }
                return typeface;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace the asset loading; GetFont still caches whatever it
        /// returns.
        /// </summary>
        protected virtual Typeface LoadTypeface(Context context, string typefacePath)
        {
            return Typeface.CreateFromAsset(context.Assets, typefacePath);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void DisposeTypefaces()
        {
            lock (cacheLock)
            {
                foreach (var typeface in cachedTypefaces.Values)
                {
                    typeface?.Dispose();
                }
                cachedTypefaces.Clear();
            }
        }

        private void Dispose(bool disposing)
        {
            // A second Dispose call throws ObjectDisposedException instead of being ignored.
            if (isDisposed)
            {
                throw new ObjectDisposedException(nameof(TypefaceLoadingProvider));
            }
            if (disposing)
            {
                DisposeTypefaces();
            }
            isDisposed = true;
        }
    }
}
