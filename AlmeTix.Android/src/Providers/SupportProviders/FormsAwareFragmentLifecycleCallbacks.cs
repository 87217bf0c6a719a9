/*
 * Fragment lifecycle listener that passes each fragment detached from a manager to the fragment
 * provider for Forms-page clean-up.
 */
using Android.OS;
using AndroidX.Fragment.App;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;

namespace AlmeTix.Android.Providers.SupportProviders
{
    public class FormsAwareFragmentLifecycleCallbacks : FragmentManager.FragmentLifecycleCallbacks
    {
        private readonly IFragmentProvider _fragmentProvider;

        public FormsAwareFragmentLifecycleCallbacks(IFragmentProvider fragmentProvider)
        {
            _fragmentProvider = fragmentProvider;
        }

        public override void OnFragmentDetached(FragmentManager fragmentManager, Fragment fragment)
        {
            // Every detached fragment is passed on with no filtering here, and the clean-up runs
            // before the base callback.
            _fragmentProvider.CleanUpFormsPageFragment(fragment);
            base.OnFragmentDetached(fragmentManager, fragment);
        }
    }
}
