/*
 * Answers WebView file-chooser requests by launching a system image picker through Launcher, which
 * must be set first, and passes the picked result back to the stored WebView callback.
 */
using AndroidX.Activity.Result;
using Android.Content;
using Android.Runtime;
using Android.Webkit;

namespace Next.Droid.WebViewClients
{
	public class CustomWebChromeClient : WebChromeClient, IActivityResultCallback
	{
		public ActivityResultLauncher Launcher { get; set; }
		IValueCallback _valueCallback;

		public override bool OnShowFileChooser(WebView webView, IValueCallback filePathCallback, FileChooserParams fileChooserParams)
		{
			try
			{
				_valueCallback = filePathCallback;
				var intent = new Intent(Intent.ActionGetContent);
				intent.AddCategory(Intent.CategoryOpenable);
				intent.SetType("image/*");
				Launcher.Launch(Intent.CreateChooser(intent, "Select Image"));
				return true;
			}
			catch
			{
				// Returning false, for example when Launcher is unset, tells the WebView that no
				// chooser was shown.
				return false;
			}
		}

		public void OnActivityResult(Java.Lang.Object result)
		{
			try
			{
				if (result is ActivityResult activityResult)
				{
					var data = (result as ActivityResult).Data;
					_valueCallback.OnReceiveValue(FileChooserParams.ParseResult(activityResult.ResultCode, data));
					// Cleared after use so each request is answered once.
					_valueCallback = null;
				}
			}
			catch
			{
				_valueCallback = null;
			}
		}
	}
}
