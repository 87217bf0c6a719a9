/*
 * Shows a child fragment full-screen inside a dialog that slides up from the bottom of the display
 * and slides back down when Back is pressed. OnCreateView places the content fragment, inflates
 * the container and starts the slide-in. OnStart stretches the window and registers the key
 * listener. The shared _outAnim flag tells OnAnimationEnd which slide has just finished. After the
 * slide-in the container gets a translucent dark backdrop; after the slide-out ClosePopup removes
 * the content fragment and dismisses the dialog.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using AndroidX.Fragment.App;
using Xamarin.Essentials;

namespace AlmeTix.Android.Controls
{
    public class AnimatedDialog : DialogFragment, Animation.IAnimationListener, IDialogInterfaceOnKeyListener
    {
        /// <summary>
        /// Interpolator resource id passed to both the slide-in and the slide-out.
        /// </summary>
        private const int SlideInterpolatorResourceId = 17563654;

        /// <summary>
        /// True while the slide-out runs; OnAnimationEnd reads it to choose between dimming the
        /// backdrop and closing.
        /// </summary>
        private bool _outAnim;

        protected View ContainerView { get; private set; }
        protected AndroidX.Fragment.App.Fragment PageContentFragment { get; }
        public AnimatedDialog(AndroidX.Fragment.App.Fragment pageContentFragment) : base()
        {
            this.PageContentFragment = pageContentFragment;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Commit only schedules the transaction, so the content lands in DialogContainer after
            // this view has been inflated and returned.
            SetPageContent();

            ContainerView = inflater.Inflate(Resource.Layout.dialog_container, container, false);
            // Transparent window background, so the only backdrop is the container's own, which is
            // set after the slide-in.
            Dialog?.Window?.SetBackgroundDrawable(new ColorDrawable(global::Android.Graphics.Color.Transparent));
            ContainerView.StartAnimation(AnimationIn());

            return ContainerView;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Stretches the window to fill the screen, so the slide travels the full display
            // height.
            Dialog?.Window?.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            Dialog?.SetOnKeyListener(this);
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

        protected AnimationSet AnimationIn()
        {
            _outAnim = false;
            var animSet = new AnimationSet(true);
            var height = DeviceDisplay.MainDisplayInfo.Height.ToString();
            // Starts one display height below its final place (for example 2400 px down on a
            // 2400-pixel-tall display) and moves to offset 0 over 300 ms.
            var slideIn = new TranslateAnimation(0f, 0f, float.Parse(height), 0f)
            {
                Duration = 300
            };
            slideIn.SetInterpolator(Activity, SlideInterpolatorResourceId);
            // The listener is this dialog, so OnAnimationEnd runs when the slide finishes.
            slideIn.SetAnimationListener(this);
            animSet.AddAnimation(slideIn);

            return animSet;
        }

        protected AnimationSet AnimationOut()
        {
            _outAnim = true;
            // The backdrop is cleared first so the dim layer does not stay on screen while the
            // content slides away.
            ContainerView.SetBackgroundColor(global::Android.Graphics.Color.Transparent);
            var animSet = new AnimationSet(true);
            var height = DeviceDisplay.MainDisplayInfo.Height.ToString();
            var slideOut = new TranslateAnimation(0f, 0f, 0f, float.Parse(height))
            {
                Duration = 300
            };
            slideOut.SetInterpolator(Activity, SlideInterpolatorResourceId);
            slideOut.SetAnimationListener(this);
            animSet.AddAnimation(slideOut);

            return animSet;
        }

        public void OnAnimationEnd(Animation animation)
        {
            if (_outAnim)
            {
                ClosePopup();
            }
            else
            {
                // Alpha 80 of 255 gives a partly see-through black backdrop once the content is in
                // place.
                ContainerView.SetBackgroundColor(global::Android.Graphics.Color.Argb(80, 0, 0, 0));
            }
        }

        public bool OnKey(IDialogInterface dialog, Keycode keyCode, KeyEvent e)
        {
            // Only the key-down of Back starts the exit, and returning true consumes it; every
            // other event returns false and gets default handling.
            if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
            {
                _outAnim = true;
                ContainerView.StartAnimation(AnimationOut());
                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs when the slide-out ends. Overrides may change how closing works; the base removes
        /// the content fragment before it dismisses the dialog.
        /// </summary>
        public virtual void ClosePopup()
        {
            RemovePageContent();
            Dismiss();
        }

        public void OnAnimationRepeat(Animation animation) { }

        public void OnAnimationStart(Animation animation) { }
    }
}
