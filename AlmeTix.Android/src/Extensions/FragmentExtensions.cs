/*
 * Commits a fragment transaction in whichever way the fragment manager's saved-state status
 * allows.
 */
using AndroidX.Fragment.App;

namespace AlmeTix.Android.Extensions
{
    public static class FragmentExtensions
    {
        public static void CommitTransactionSafely(this FragmentManager fragmentManager, FragmentTransaction fragmentTransaction)
        {
            if (!fragmentManager.IsStateSaved)
            {
                fragmentTransaction.Commit();
            }
            else
            {
                // A plain Commit throws once state is saved, so this commits anyway, and the
                // change can be lost if the activity is later restored.
                fragmentTransaction.CommitAllowingStateLoss();
            }
        }
    }
}
