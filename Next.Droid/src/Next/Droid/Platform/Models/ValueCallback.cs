/*
 * Passes a JSON-encoded string from Java to the Resolver after decoding it, so a received "abc"
 * with its quotes becomes abc; nothing happens without a Resolver.
 */
using Android.Webkit;
using Java.Lang;
using Newtonsoft.Json;
using System;

namespace Next.Droid.Platform.Models
{
	public class ValueCallback : Java.Lang.Object, IValueCallback
	{
		public Action<string> Resolver;

		public ValueCallback(Action<string> resolver)
		{
			Resolver = resolver;
		}

		public void OnReceiveValue(Java.Lang.Object value)
		{
			if (Resolver != null)
				Resolver(JsonConvert.DeserializeObject<string>((string)value));
		}
	}
}
