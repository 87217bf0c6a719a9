// Stand-in for Mono.Android's Android.Manifest: the permission names the app asks for.
namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS", Camera = "android.permission.CAMERA",
                AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION", AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION",
                WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE", ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE",
                RecordAudio = "android.permission.RECORD_AUDIO", CallPhone = "android.permission.CALL_PHONE", Internet = "android.permission.INTERNET", Flashlight = "android.permission.FLASHLIGHT";
        }
    }
}
