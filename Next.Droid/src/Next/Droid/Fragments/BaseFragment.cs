/*
 * Base fragment that every page builds on: it inflates the layout given by the subclass and runs
 * optional callbacks when the view and the animation are created. It also passes page settings to
 * the host activity. The title, toolbar visibility and primary navigation visibility reach the
 * activity's toolbar controller and nav frame only when the activity supports them, so most calls
 * do nothing under other activities. SynchroniseToolbarAndMegaNav reapplies both settings at once,
 * for example when a page becomes active again.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Views.InputMethods;
using AndroidX.Fragment.App;
using Next.Droid.Activities.Start;
using Next.Droid.UIControllers;
using AlmeTix.Android.Views.Interfaces;
using IServiceProvider = System.IServiceProvider;
using Activity = Android.App.Activity;
using Microsoft.Extensions.DependencyInjection;
using AppCompatDialog = AndroidX.AppCompat.App.AppCompatDialog;
using AlmeTix.Shared;
using AlmeTix.Shared.Services.Interfaces;


namespace Next.Droid.Fragments
{
    public abstract class BaseFragment : Fragment
    {
        private readonly IFeatureService _featureService = Ioc.Default.GetRequiredService<IFeatureService>();
        private bool _hidePrimaryNavigation;

        protected abstract int LayoutResource { get; }

        public virtual bool IsRootPage { get; set; }

        public virtual string Title { get; protected set; }

        protected virtual bool IsSearchPage => false;

        public virtual string FragmentNameIdentifier => "";

        public int AnimationResource { get; set; }

        public int ExitAnimationResource { get; set; }

        public bool IsFullScreen { get; set; }

        /// <summary>
        /// Setting this takes effect at once through UpdatePrimaryNavStatus rather than waiting for
        /// the next synchronise.
        /// </summary>
        public virtual bool HidePrimaryNavigation
        {
            get { return _hidePrimaryNavigation; }
            set
            {
                _hidePrimaryNavigation = value;
                this.UpdatePrimaryNavStatus();
            }
        }
        public bool DrawerIndicatorEnabled { get; set; }

        /// <summary>
        /// Null when the activity is missing or does not implement IHasToolbarController, which is
        /// why toolbar calls here use the null-conditional operator.
        /// </summary>
        public IToolbarUIController ToolbarController =>
            (Activity as IHasToolbarController)?.ToolbarController;

        /// <summary>
        /// Null unless the host is StartTabbedActivity.
        /// </summary>
        public MenuDrawerUIController DrawerMenuController =>
            (Activity as StartTabbedActivity)?.DrawerController; 

        /// <summary>
        /// Copied into RetainInstance in OnCreate, so by default the fragment object is kept across
        /// configuration changes.
        /// </summary>
        protected virtual bool ShouldRetainInstance => true;
       
        public virtual bool ShouldReattachOnRotate => false;

        public virtual bool ShouldShowToolbar => true;
       
        /// <summary>
        /// Optional hooks that let outside code inspect or adjust the created animation or view
        /// without subclassing; each receives this fragment as its last argument.
        /// </summary>
        public Action<int, bool, int, Animation, BaseFragment> OnCreateAnimationAction { get; set; }
        public Action<LayoutInflater, ViewGroup, Bundle, View, BaseFragment> OnCreateViewAction { get; set; }

        public BaseFragment(IntPtr javaReference, JniHandleOwnership transfer) :
            base(javaReference, transfer)
        {
        }

        public BaseFragment()
            : base()
        {
        }

        public void SynchroniseToolbarAndMegaNav()
        {
            this.UpdatePrimaryNavStatus();
            this.UpdateToolbarStatus();
        }

        public void UpdateToolbar(string title)
        {      
            ToolbarController?.UpdateCogVisibility(false);
            ToolbarController?.AddToolbarTitleText(title);
            ToolbarController?.CenterToolbarTitleText(false);
            ToolbarController?.ToggleToolbarScrolling(true);
            ToolbarController?.UpdateBellButtonVisibility(false, false);
            ToolbarController?.UpdateOrderTrackingVisibility(false); 
            ToolbarController?.UpdateBrariTraButtonVisibility(false);
        }


        /// <summary>
        /// The flag is inverted: passing true turns the drawer indicator off.
        /// </summary>
        public void HideDrawerMenuIndicator(bool shouldHide)
        {
            DrawerMenuController.DrawerIndicatorEnabled = !shouldHide;
        }

        private void UpdateToolbarStatus()
        {
            this.ToolbarController?.ToggleToolbarScrolling(true);

            // An empty title removes both the title text and the department logo, rather than
            // showing an empty title.
            if (string.IsNullOrEmpty(this.Title))
            {
                this.ToolbarController?.RemoveToolbarTitleText();
                this.ToolbarController?.RemoveDepartmentLogo();
            }
            else
            {
                this.ToolbarController?.AddToolbarTitleText(this.Title);
                if (Activity is StartTabbedActivity calendary)
                {
                    // On the Menu tab, or on any search page, the cog, order tracking and bell
                    // buttons are hidden and the title is not centred.
                    if (calendary.GetActiveTab() == AlmeTix.Shared.Enumerations.ValvaVexTab.Menu || this.IsSearchPage)
                    {
                        this.ToolbarController?.UpdateCogVisibility(false);
                        this.ToolbarController.CenterToolbarTitleText(false);
                        this.ToolbarController.UpdateOrderTrackingVisibility(false);
                        this.ToolbarController?.UpdateBellButtonVisibility(false, false);
                    }
                }
            }

            // Runs for both branches, so toolbar visibility always follows ShouldShowToolbar.
            this.ToolbarController?.UpdateToolbarVisibility(this.ShouldShowToolbar);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            RetainInstance = this.ShouldRetainInstance;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflates without attaching to the container, because the fragment manager attaches
            // the returned view itself.
            var view =
                inflater.Inflate(LayoutResource, container, false);
            if (this.OnCreateViewAction != null)
            {
                this.OnCreateViewAction(inflater, container, savedInstanceState, view, this);
            }
            return view;
        }

        public override Animation OnCreateAnimation(int transit, bool enter, int nextAnim)
        {
            var anim = base.OnCreateAnimation(transit, enter, nextAnim);
            if (this.OnCreateAnimationAction != null)
            {
                this.OnCreateAnimationAction(transit, enter, nextAnim, anim, this);
            }

            return anim;
        }

        private void UpdatePrimaryNavStatus()
        {
            // Works only in a StartBaseActivity that has a nav frame; the change is posted to the
            // UI thread, so callers on other threads may use the setter.
            if (Activity is StartBaseActivity startActivity && startActivity.PrimaryNavFrame != null)
            {
                startActivity.RunOnUiThread((() =>
                {
                    // Gone removes the frame from layout, so the content can take its space.
                    startActivity.PrimaryNavFrame.Visibility =
                        this.HidePrimaryNavigation ? ViewStates.Gone : ViewStates.Visible;
                    startActivity.PrimaryNavFrame.Invalidate();
                }));
            }
        }

        public override void OnPause()
        {
         
            base.OnPause();
        }

        public virtual void HideKeyboard()
        {
            try
            {
                
                    // The keyboard is hidden only when some view has focus, because its window
                    // token is needed to hide it.
                    var token = (InputMethodManager) Activity.GetSystemService(Android.Content.Context.InputMethodService);
                    if (token != null)
                    {
                        if (((Activity) Activity)?.CurrentFocus?.WindowToken != null)
                        {
                            token?.HideSoftInputFromWindow(((Activity) Activity)?.CurrentFocus.WindowToken,
                                HideSoftInputFlags.None);
                        }
                    }

               
            }
            catch
            {
                //We can't really do anything if this isn't working. (ref DPINT-1345)
            }
        }

        //For back buttons implamentation
        public virtual void OnBackPressed()
        {

        }

        public virtual void DismissActiveDialogue()
        {
        }

        public virtual void OnVisible()
        {
        }
    }
}
