using Android.OS;
using Android.Views;
using TelmeZo.Enumerations;
using Next.Droid.Fragments;
using TelmeZo.ViewModels;

namespace Next.Droid.Fragments.Help
{
    /// <summary>
    /// Help base fragment for setting up common properties of all HELP fragments
    /// </summary>
    /// <seealso cref="BaseViewModelFragment{HelpViewModel}" />
    public abstract class HelpBaseFragment : BaseViewModelFragment<HelpViewModel>
    {
        /// <summary>
        /// Kept so subclasses can inflate topic and detail rows later, after OnCreateView has
        /// returned.
        /// </summary>
        protected LayoutInflater inflater;

        public override string Title => "Help";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set after base.OnCreate so these values replace whatever the base class set up.
            ModalHeaderImageType = PopUpHeaderImageType.None;
            HidePrimaryNavigation = true;
        }

    }
}
