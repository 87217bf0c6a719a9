/*
 * Dialog fragment that shows a child fragment full-screen over a blurred or dimmed backdrop.
 * OnCreateView makes the window transparent, asks for blur behind it, places the content fragment
 * and inflates the container. OnStart stretches the window. ClosePopup removes the content
 * fragment and dismisses the dialog. It has no open or close animation and no key handling of its
 * own.
 */
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;

namespace AlmeTix.Android.Controls
{
    public class BlurDialog : DialogFragment
    {
        protected View ContainerView { get; private set; }
        protected AndroidX.Fragment.App.Fragment PageContentFragment { get; }

        public BlurDialog(AndroidX.Fragment.App.Fragment pageContentFragment)
        {
            PageContentFragment = pageContentFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            Dialog?.Window?.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));
            Dialog?.Window?.AddFlags(WindowManagerFlags.BlurBehind);

            var dialogLayoutparams = Dialog?.Window?.Attributes;
            // API level 31 and up blur what lies behind with a 50 pixel radius; older versions dim
            // it by 0.7 instead.
            if ((int)Build.VERSION.SdkInt >= 31)
            {
                dialogLayoutparams.BlurBehindRadius = 50;
            }
            else
            {
                dialogLayoutparams.DimAmount = 0.7f;
            }

            // Commit only schedules the transaction, so the content fragment is placed in
            // DialogContainer after this view has been returned.
            SetPageContent();

            ContainerView = inflater.Inflate(Resource.Layout.dialog_container, container, false);

            return ContainerView;
        }

        public override void OnStart()
        {
            base.OnStart();

            // MatchParent on both axes makes the dialog window cover the whole screen.
            Dialog?.Window?.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
        }

        private void SetPageContent()
        {
            ChildFragmentManager.BeginTransaction()
                .Replace(Resource.Id.DialogContainer, PageContentFragment)
                .Commit();
        }

        protected void RemovePageContent()
        {
            ChildFragmentManager.BeginTransaction()
                .Remove(PageContentFragment)
                .Commit();
        }

        /// <summary>
        /// Overridable; the base removes the content fragment before it dismisses the dialog.
        /// </summary>
        public virtual void ClosePopup()
        {
            RemovePageContent();
            Dismiss();
        }
    }
}
