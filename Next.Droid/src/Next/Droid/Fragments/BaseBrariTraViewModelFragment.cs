/*
 * Base for view-model fragments whose layout has its own header, with a title text, a back or
 * close image button and a right-hand text button. OnCreateView finds all three views and styles
 * them, and later calls change their image, text, visibility and click listener on the UI thread.
 * Clicks on either button come to this class as the listener, and HandleOnClick routes them by
 * view id to two virtual handlers. Subclasses must supply a layout, because the inherited
 * LayoutResource throws.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Enumerations;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers;
using AlmeTix.Shared;

namespace Next.Droid.Fragments
{
    public class BaseBrariTraViewModelFragment<T> : BaseViewModelFragment<T>, View.IOnClickListener
    where T : AppViewModelBase
    {
        /// <summary>
        /// Resolved from the container when the fragment object is built, so the typeface provider
        /// must be registered before any subclass is created.
        /// </summary>
        private readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        public TextView PageTitleTextView;
        private ImageButton CloseImageButton;

        public TextView RightToolBarTextView { get; set; }

        /// <summary>
        /// BaseFragment.OnCreateView reads this value, so a subclass that does not override it
        /// fails as soon as its view is built.
        /// </summary>
        protected override int LayoutResource =>
            throw new System.InvalidOperationException();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            this.PageTitleTextView = view.FindViewById<TextView>(Resource.Id.header_menu_placeholder_bottom_textview);
            this.CloseImageButton = view.FindViewById<ImageButton>(Resource.Id.pageHeaderBackButtonButton);
            this.RightToolBarTextView = view.FindViewById<TextView>(Resource.Id.toolbar_right_button);

            // Each layout for this base must contain all three header views; if any is missing,
            // view creation stops with an exception instead of failing later on a null.
            if(this.PageTitleTextView == null || this.CloseImageButton == null || this.RightToolBarTextView == null)
                throw new System.InvalidOperationException();

            this.PageTitleTextView.SetTypeface(_typefaceProvider.MediumTypeface(), Android.Graphics.TypefaceStyle.Normal);
            this.RightToolBarTextView.SetTypeface(_typefaceProvider.RegularTypeface(), Android.Graphics.TypefaceStyle.Normal);
            this.CloseImageButton.SetImageResource(Resource.Drawable.icon_back_caret);
            return view;
        }

        private void GetResourcesById(View view)
        {
            this.PageTitleTextView = view.FindViewById<TextView>(Resource.Id.header_menu_placeholder_bottom_textview);
            this.CloseImageButton = view.FindViewById<ImageButton>(Resource.Id.pageHeaderBackButtonButton);
            this.RightToolBarTextView = view.FindViewById<TextView>(Resource.Id.toolbar_right_button);
        }

        /// <summary>
        /// Back and Close show the matching image and make this fragment the click listener; Hidden
        /// makes the button Invisible, which keeps its space in the layout, and removes the
        /// listener so taps do nothing.
        /// </summary>
        public void UpdateBack(BackButtonState backButtonState)
        {
            Activity?.RunOnUiThread(() =>
            {
                switch (backButtonState)
                {
                    case BackButtonState.Back:
                        this.CloseImageButton?.SetImageResource(Resource.Drawable.back_with_margin);
                        this.CloseImageButton.Visibility = ViewStates.Visible;
                        this.CloseImageButton.SetOnClickListener(this);
                        break;
                    case BackButtonState.Close:
                        this.CloseImageButton?.SetImageResource(Resource.Drawable.icon_close_new);
                        this.CloseImageButton.Visibility = ViewStates.Visible;
                        this.CloseImageButton.SetOnClickListener(this);
                        break;
                    case BackButtonState.Hidden:
                        this.CloseImageButton.Visibility = ViewStates.Invisible;
                        this.CloseImageButton.SetOnClickListener(null);
                        break;
                }
            });
        }

        public void SetTitleText(string titleText)
        {
            Title = titleText;
            // In the tabbed start activity the title goes to the shared activity toolbar and the
            // page's own title view is left as it was.
            if (this.Activity is Activities.Start.StartTabbedActivity calendary)
            {
                this.ToolbarController?.SetToolbarTitle(Title, true);
                return;
            }


            this.PageTitleTextView.Text = this.Title;
        }

        /// <summary>
        /// This is the only right-button method that sets a listener, so only here do taps reach
        /// RightToolBarText_Click.
        /// </summary>
        public void SetRightButtonAsCloseButton()
        {
            Activity?.RunOnUiThread(() =>
            {
                this.RightToolBarTextView.SetOnClickListener(this);
                this.RightToolBarTextView.Visibility = ViewStates.Visible;
                this.RightToolBarTextView.Text = "Close";
            });
        }

        /// <summary>
        /// The listener is cleared, so the button shows the given text but taps do nothing.
        /// </summary>
        public void SetRightButtonText(string buttonText)
        {
            Activity?.RunOnUiThread(() =>
            {
                this.RightToolBarTextView.SetOnClickListener(null);
                this.RightToolBarTextView.Visibility = ViewStates.Visible;
                this.RightToolBarTextView.Text = buttonText;
            });
        }

        public void HideRightToolBarButton()
        {
            Activity?.RunOnUiThread(() =>
            {
                this.RightToolBarTextView.SetOnClickListener(null);
                // Invisible keeps the button's space in the header, so the title does not shift.
                this.RightToolBarTextView.Visibility = ViewStates.Invisible;
            });
        }

        public void OnClick(View v)
        {
            HandleOnClick(v);
        }

        /// <summary>
        /// Clicks are sorted by view id; ids other than the two header buttons are ignored unless a
        /// subclass overrides this method.
        /// </summary>
        protected virtual void HandleOnClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.toolbar_right_button:
                    RightToolBarText_Click();
                    break;
                case Resource.Id.pageHeaderBackButtonButton:
                    LeftToolBarIcon_Click();
                    break;
            }
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to act on the right button.
        /// </summary>
        protected virtual void RightToolBarText_Click()
        {
            
        }

        protected virtual void LeftToolBarIcon_Click()
        {
            // By default the back or close button behaves like the system back key for the whole
            // activity.
            this.Activity.OnBackPressed();
        }

    }
}
