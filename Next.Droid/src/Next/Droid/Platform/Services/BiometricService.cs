/*
 * Answers biometric queries through AndroidX BiometricManager for the activity passed to Init,
 * which must be called first; until then every query returns Unavailable, None or false. Weak
 * biometrics count as Success and as enrolled, and device credential alone counts as Secured.
 */
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;
using AndroidX.Biometric;
using AndroidX.Core.Content;
using TelmeZo;
using TelmeZo.Enumerations;

namespace Next.Droid.Platform.Services
{
    public partial class BiometricService : IBiometricService
    {
        private AppCompatActivity _context;
        public void Init(AppCompatActivity context)
        {
            _context = context;
        }

        public BiometricStatus GetBiometricStatus()
        {
            if (_context != null && BiometricManager.From(_context).CanAuthenticate(BiometricManager.Authenticators.BiometricWeak) == BiometricManager.BiometricSuccess)
            {
                return BiometricStatus.Success;
            }
            if (_context != null && BiometricManager.From(_context).CanAuthenticate(BiometricManager.Authenticators.DeviceCredential) == BiometricManager.BiometricSuccess)
            {
                return BiometricStatus.Secured;
            }

            return BiometricStatus.Unavailable;
        }

        public AuthenticationType GetBiometryType()
        {
            if (_context != null)
            {
                // Checks run from the strongest authenticator down and the first success wins. A
                // device passing strong is reported as TouchId, one passing only weak as FaceId,
                // and one with only a credential as Passcode.
                if (BiometricManager.From(_context)?.CanAuthenticate(BiometricManager.Authenticators.BiometricStrong) == BiometricManager.BiometricSuccess)
                {
                    return AuthenticationType.TouchId;
                }
                if (BiometricManager.From(_context)?.CanAuthenticate(BiometricManager.Authenticators.BiometricWeak) == BiometricManager.BiometricSuccess)
                {
                    return AuthenticationType.FaceId;
                }
                if (BiometricManager.From(_context)?.CanAuthenticate(BiometricManager.Authenticators.DeviceCredential) == BiometricManager.BiometricSuccess)
                {
                    return AuthenticationType.Passcode;
                }
            }

            return AuthenticationType.None;
        }

        public bool IsEnrolled()
        {
            // This is the same weak-biometric test as the Success case in GetBiometricStatus.
            return _context != null && BiometricManager.From(_context).CanAuthenticate(BiometricManager.Authenticators.BiometricWeak) == BiometricManager.BiometricSuccess;
        }
    }
}
