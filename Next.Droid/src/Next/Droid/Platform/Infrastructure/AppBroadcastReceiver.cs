/*
 * Opens a statement PDF whenever the receiver gets any broadcast, provided the static
 * StatementFilePath has been set. The file is exposed through the app's FileProvider with a read
 * grant and shown by ParentActivity, which must be assigned before a broadcast arrives.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.Core.Content;
using Java.IO;

namespace Next.Droid.Platform.Infrastructure
{
    public class AppBroadcastReceiver: BroadcastReceiver
    {
        public static string StatementFilePath { get; set; }
        public Activity ParentActivity { get; set; }

        public override void OnReceive(Context context, Intent intent)
        {
            if (!String.IsNullOrEmpty(StatementFilePath))
            {
                File file = new File(StatementFilePath);
                if (file != null) {
                    Intent intentPdf = new Intent(Intent.ActionView);
                    intentPdf.SetFlags(ActivityFlags.GrantReadUriPermission);
                    // The authority is the package name plus ".fileprovider" and must match the
                    // provider declared for the app, or GetUriForFile throws.
                    Android.Net.Uri uri = FileProvider.GetUriForFile(Application.Context,
                                                                 Application.Context.PackageName + ".fileprovider",
                                                                 file);
                    intentPdf.SetDataAndType(uri, "application/pdf");
                    try
                    {
                        ParentActivity.StartActivity(intentPdf);
                    }
                    catch (ActivityNotFoundException)
                    {
                        // No Application available to view PDF
                    }
                }
            }
        }
    }
}
