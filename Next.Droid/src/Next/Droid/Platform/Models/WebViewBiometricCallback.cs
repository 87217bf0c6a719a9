/*
 * Maps biometric prompt outcomes to two actions: success runs the success action if one was given,
 * while both a failed attempt and an authentication error run the failure action.
 */
using AndroidX.Biometric;

namespace Next.Droid.Platform.Models
{
	public class WebViewBiometricCallback : BiometricPrompt.AuthenticationCallback
	{
		readonly System.Action _successCallback;
		readonly System.Action _failedCallback;

		public WebViewBiometricCallback(System.Action successCallback, System.Action failedCallback)
		{
			_successCallback = successCallback;
			_failedCallback = failedCallback;
		}

		public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
		{
			_successCallback?.Invoke();
		}

		public override void OnAuthenticationFailed()
		{
			_failedCallback();
		}

		public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
		{
			_failedCallback();
		}
	}
}
