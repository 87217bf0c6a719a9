/*
 * Uses Java reflection to replace Glide's static HttpUrlFetcher.DEFAULT_CONNECTION_FACTORY with a
 * dynamic proxy that implements HttpUrlConnectionFactory. Calls on the proxy are handled by
 * ProxyHttpUrlConnectionFactory, which opens the connection straight from the URL. Any Java
 * exception during Install is swallowed, leaving the field as it was.
 */
using Java.Lang.Reflect;
using Java.Net;

namespace Next.Droid.Activities.Start
{
    public static class GlidePrisatixIntercept
    {
        public static void Install()
        {
            try
            {
                var clazz = Java.Lang.Class.ForName("com.bumptech.glide.load.data.HttpUrlFetcher");
                var inner = Java.Lang.Class.ForName("com.bumptech.glide.load.data.HttpUrlFetcher$HttpUrlConnectionFactory");
                var proxy = Java.Lang.Reflect.Proxy.NewProxyInstance(
                    Java.Lang.Class.FromType(typeof(ProxyHttpUrlConnectionFactory)).ClassLoader,
                    new[] { inner },
                    new ProxyHttpUrlConnectionFactory());
                var field = clazz.GetDeclaredField("DEFAULT_CONNECTION_FACTORY");
                field.Accessible = true;
                // The field is static, so the target object is null.
                field.Set(null, proxy);
            }
            catch (Java.Lang.Exception)
            {
            }
        }

        private class ProxyHttpUrlConnectionFactory : Java.Lang.Object, IInvocationHandler
        {
            public Java.Lang.Object Invoke(Java.Lang.Object proxy, Method method, Java.Lang.Object[] args)
            {
                // Any proxied method called with exactly one URL argument opens that connection;
                // every other call returns null.
                if (args != null && args.Length == 1 && args[0] is URL url)
                {
                    return url.OpenConnection();
                }

                return null;
            }
        }
    }
}
