/*
 * Layout holding a ButtonWithCustomFont and a hidden loading spinner. ShowLoadingSpinner fixes the
 * button's width, blanks its text and shows the spinner centred over it; HideLoadingSpinner
 * restores the text and layout. Hide reads values that only Show stores, so Show must come first,
 * and InProgress tells callers which state the control is in.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Next.Droid.Platform.Controls
{ 
    public class SearchFilterOptionButton : RelativeLayout
    {
        private NextLoadingSpinnerView loadingSpinner;
        private string textStore;
        private RelativeLayout.LayoutParams layoutStore;

        public ButtonWithCustomFont Button { get; set; }
        public bool InProgress { get; set; }

        protected SearchFilterOptionButton(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
        : base(javaReference, transfer)
        {
        }

        public SearchFilterOptionButton(Context context)
        : this(context, null)
        {
        }

        public SearchFilterOptionButton(Context context, IAttributeSet attrs)
        : this(context, attrs, 0)
        {
        }

        public SearchFilterOptionButton(Context context, IAttributeSet attrs, int defStyle)
        : base(context, attrs, defStyle)
        {
            InitView(context, attrs, defStyle);
        }

        private void InitView(Context context, IAttributeSet attrs, int defStyle)
        {
            // Built with the same attributes and style as this layout, so the button also reads
            // the fontName attribute.
            Button = new ButtonWithCustomFont(context, attrs, defStyle);
            AddView(Button);

            loadingSpinner = new NextLoadingSpinnerView(context, true) { Visibility = ViewStates.Gone };
            AddView(loadingSpinner);
        }

        public void ShowLoadingSpinner()
        {
            InProgress = true;
            // The current width is written into the layout params so the button keeps its size
            // once its text is blanked.
            var lastWidth = Button.Width;
            var layout = (LayoutParams)Button.LayoutParameters;
            // This holds the same params object that is changed below, so the fixed width is still
            // in it when HideLoadingSpinner reassigns it.
            layoutStore = layout;
            layout.Width = lastWidth;
            Button.LayoutParameters = layout;
            textStore = Button.Text;
            Button.Text = "";
            // 40 by 40 in pixels, not dp.
            var lp = new LayoutParams(40, 40);
            lp.AddRule(LayoutRules.CenterInParent);
            loadingSpinner.LayoutParameters = lp;
            loadingSpinner.Visibility = ViewStates.Visible;
        }

        public void HideLoadingSpinner()
        {
            InProgress = false;
            loadingSpinner.Visibility = ViewStates.Gone;
            // Stored text that is blank is not restored, so the button is left with empty text.
            if (!string.IsNullOrWhiteSpace(textStore))
            {
                Button.Text = textStore;
            }
            // layoutStore is null until ShowLoadingSpinner has run.
            Button.LayoutParameters = layoutStore;
        }
    }
}
