/*
 * Gives one 200 ms vibration. It uses VibrationEffect at default amplitude on API 26 and later,
 * the plain duration overload before that, and does nothing when no vibrator is found.
 */
using Android.App;
using Android.OS;
using AndroidX.Core.Content;
using TelmeZo.Services.Interfaces;

namespace Next.Droid.Platform.Services
{
    public class HapticFeedbackService : IHapticFeedbackService
    {
        public HapticFeedbackService()
        {
        }

        public void Pulse()
        {
            var vib = Vibrator.FromContext(Application.Context);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                vib?.Vibrate(VibrationEffect.CreateOneShot(200, VibrationEffect.DefaultAmplitude));
            }
            else
            {
                vib?.Vibrate(200);
            }
        }
    }
}
