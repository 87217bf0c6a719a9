/*
 * Adds and removes overlay views, mainly loading spinners, inside view groups. Spinners are
 * created by GetLoadingSpinner with one shared resource id, and RemoveNextLoadingSpinner later
 * finds them by that id. Placement uses ConstraintSet by cloning the layout's current constraints,
 * connecting the new view and applying the set back. A spinner starts at the given alpha, which
 * defaults to invisible, and fades to fully opaque unless disableFadeIn is set. Adding a spinner
 * disables the container or the covered view, and removal fades it out and re-enables that view.
 * Animations are posted through the hosting Activity's UI thread.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.ConstraintLayout.Widget;

using Next.Droid.Platform.Controls;
using Next.Droid.Platform.Enumerations;
using AlmeTix.Android.AndroidInterfaceImplementations;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using Microsoft.Extensions.DependencyInjection;

namespace Next.Droid.Helpers
{
    public static class ViewExtensions
    {
        /// <summary>
        /// In milliseconds; used for both the fade-in and the fade-out.
        /// </summary>
        private const int FadeInDuration = 300;

        /// <summary>
        /// Disabling a ViewGroup only affects the group itself, not its children; EnableChildren
        /// handles those. In a ConstraintLayout the spinner is stretched over the whole layout. In
        /// a RelativeLayout it is centred and set to match the parent. In any other group it keeps
        /// the default layout parameters from AddView.
        /// </summary>
        public static void AddNextLoadingSpinnerInCentre(this ViewGroup viewGroup, NextLoadingSpinnerType spinnerType = NextLoadingSpinnerType.Default, bool hideInitial = false, float alpha = 0, int? backgroundColourId = null, float roundedCorners = 0, float elevationInDp = 0, bool disableFadeIn = false)
        {
            var nextLoadingSpinnerView = GetLoadingSpinner(spinnerType, viewGroup.Context, false, alpha, backgroundColourId ?? Resource.Color.next_white, roundedCorners, elevationInDp);
            viewGroup.Enabled = false;
            viewGroup.AddView(nextLoadingSpinnerView);

            var constraintLayout = viewGroup as ConstraintLayout;
            if (constraintLayout != null)
            {
                constraintLayout.ConstrainViewACentralToViewB(nextLoadingSpinnerView, constraintLayout);
            }

            if (viewGroup is RelativeLayout)
            {
                // AddView into a RelativeLayout generates RelativeLayout.LayoutParams, so this
                // cast matches the parameters just created.
                var layoutParams = nextLoadingSpinnerView.LayoutParameters as RelativeLayout.LayoutParams;
                layoutParams.AddRule(LayoutRules.CenterInParent);
                layoutParams.Height = ViewGroup.LayoutParams.MatchParent;
                layoutParams.Width = ViewGroup.LayoutParams.MatchParent;
                nextLoadingSpinnerView.LayoutParameters = layoutParams;
            }

            // With disableFadeIn set and the default alpha of 0, the spinner stays invisible but
            // is still present and the group stays disabled.
            if (!disableFadeIn)
            {
                nextLoadingSpinnerView.FadeIn();
            }
        }

        /// <summary>
        /// Only the target view is disabled, not the layout. The spinner's top is tied to that
        /// view, which lets RemoveNextLoadingSpinner find and re-enable it.
        /// </summary>
        public static void AddNextLoadingSpinnerConstrainToCenterOf(this ConstraintLayout constraintLayout, View view,NextLoadingSpinnerType spinnerType = NextLoadingSpinnerType.Default, bool hideInitial = false, float alpha = 0, int? backgroundColourId = null, float roundedCorners = 0, float elevationInDp = 0, bool disableFadeIn = false)
        {
            view.Enabled = false;
            var nextLoadingSpinnerView = GetLoadingSpinner(spinnerType, constraintLayout.Context, false, alpha, backgroundColourId ?? Resource.Color.next_white, roundedCorners, elevationInDp);
            constraintLayout.AddView(nextLoadingSpinnerView);
            constraintLayout.ConstrainViewACentralToViewB(nextLoadingSpinnerView, view);
            
            if (!disableFadeIn)
            {
                nextLoadingSpinnerView.FadeIn();
            }
        }

        /// <summary>
        /// Each edge of the spinner is tied to a chosen side of its own anchor view, where the side
        /// is a ConstraintSet constant such as Start or Top. Nothing is disabled here.
        /// </summary>
        public static void AddNextLoadingSpinnerWithCustomConstrains(this ConstraintLayout constraintLayout, View leftView, int startViewConstraintSet, View topView, int topViewConstraintSet, View rightView, int endViewConstraintSet, View bottomView, int bottomViewConstraintSet, NextLoadingSpinnerType spinnerType = NextLoadingSpinnerType.Default, bool hideInitial = false, float alpha = 0, int? backgroundColourId = null, float roundedCorners = 0, float elevationInDp = 0, bool disableFadeIn = false)
        {
            var nextLoadingSpinnerView = GetLoadingSpinner(spinnerType, constraintLayout.Context, false, alpha, backgroundColourId ?? Resource.Color.next_white, roundedCorners, elevationInDp);
            constraintLayout.AddView(nextLoadingSpinnerView);

            var constraintSet = new ConstraintSet();

            constraintSet.Clone(constraintLayout);

            constraintSet.Connect(nextLoadingSpinnerView.Id, (int)ConstraintSet.Start, leftView.Id, startViewConstraintSet);
            constraintSet.Connect(nextLoadingSpinnerView.Id, (int)ConstraintSet.Top, topView.Id, topViewConstraintSet);
            constraintSet.Connect(nextLoadingSpinnerView.Id, (int)ConstraintSet.End, rightView.Id, endViewConstraintSet);
            constraintSet.Connect(nextLoadingSpinnerView.Id, (int)ConstraintSet.Bottom, bottomView.Id, bottomViewConstraintSet);

            // A size of 0 means match constraints, so the spinner fills the area between its four
            // anchors.
            constraintSet.ConstrainWidth(nextLoadingSpinnerView.Id, 0);
            constraintSet.ConstrainHeight(nextLoadingSpinnerView.Id, 0);

            constraintSet.ApplyTo(constraintLayout);

            if (!disableFadeIn)
            {
                nextLoadingSpinnerView.FadeIn();
            }
        }

        /// <summary>
        /// The spinner covers the text view. The text is cleared only after the fade-in ends, so
        /// with disableFadeIn set the text stays under the spinner.
        /// </summary>
        public static void ReplaceTextWithSpinner(this ConstraintLayout constraintLayout, TextView textView, NextLoadingSpinnerType spinnerType = NextLoadingSpinnerType.Default, bool hideInitial = false, float alpha = 0, int? backgroundColourId = null, float roundedCorners = 0, float elevationInDp = 0, bool disableFadeIn = false)
        {
            textView.Enabled = false;

            var nextLoadingSpinnerView = GetLoadingSpinner(spinnerType, constraintLayout.Context, false, alpha, backgroundColourId ?? Resource.Color.next_white, roundedCorners, elevationInDp);
            constraintLayout.AddView(nextLoadingSpinnerView);
            constraintLayout.ConstrainViewACentralToViewB(nextLoadingSpinnerView, textView);

            if (!disableFadeIn)
            {
                nextLoadingSpinnerView.FadeInWithEndAction(new RunnableAction(() =>
                {
                    textView.Text = string.Empty;
                }));
            }
        }

        /// <summary>
        /// FindViewById returns at most one view, so each call fades and removes at most one
        /// spinner. Nothing happens when no spinner is found or the spinner is not attached to a
        /// window.
        /// </summary>
        public static void RemoveNextLoadingSpinner(this ViewGroup viewGroup)
        {
            BaseNextLoadingSpinnerView nextLoadingSpinnerView;

            try
            {
                nextLoadingSpinnerView = viewGroup.FindViewById<BaseNextLoadingSpinnerView>(Resource.Id.NextLoadingSpinnerViewId);
                View viewAbove = null;

                if (nextLoadingSpinnerView?.IsAttachedToWindow == true)
                {
                    if (viewGroup is ConstraintLayout constraintLayout)
                    {
                        var constraintSet = new ConstraintSet();
                        constraintSet.Clone(constraintLayout);
                        // TopToTop holds the id of the view the spinner's top was connected to.
                        // For spinners placed by ConstrainViewACentralToViewB, that is the covered
                        // view or the layout itself, and it is the view re-enabled after removal.
                        var idOfViewBelow = ((ConstraintLayout.LayoutParams)nextLoadingSpinnerView.LayoutParameters).TopToTop;

                        viewAbove = viewGroup.FindViewById(idOfViewBelow);
                    }
                    
                    ((Android.App.Activity)nextLoadingSpinnerView?.Context)?.RunOnUiThread(() =>
                    {
                        // The fade-out runs on the UI thread of the spinner's context, which the
                        // cast above requires to be an Activity.
                        nextLoadingSpinnerView?
                                .Animate()?
                                .Alpha(0)
                                .SetDuration(FadeInDuration)?
                                .WithEndAction(new RunnableAction(() =>
                                {
                                    // Re-enabling and removal wait until the fade-out ends, so the
                                    // covered views stay disabled for its 300 ms.
                                    viewGroup.Enabled = true;
                                    if (viewAbove != null)
                                    {
                                        viewAbove.Enabled = true;
                                    }
                                    viewGroup.RemoveView(nextLoadingSpinnerView);
                                    nextLoadingSpinnerView?.Dispose();
                                    nextLoadingSpinnerView = null;
                                }));
                    });
                }
            }
            catch (ObjectDisposedException)
            {
                var methodName = new System.Diagnostics.StackTrace().GetFrame(1)?.GetMethod();

                if (methodName is null)
                {
                    return;
                }

                _ = methodName.ReflectedType?.Name;
            }
        }

        /// <summary>
        /// The view is stretched over the whole layout. Making it clickable and focusable lets it
        /// take touches and focus, so they do not reach the views beneath.
        /// </summary>
        public static void AddViewWithCenterConstraints(this ConstraintLayout constraintLayout, View view, bool disableFadeIn = false)
        {
            constraintLayout.AddView(view);
            constraintLayout.ConstrainViewACentralToViewB(view, constraintLayout);
            view.Clickable = true;
            view.Focusable = true;

            if (!disableFadeIn)
            {
                view.FadeIn();
            }
        }

        /// <summary>
        /// The view is removed only after the fade-out ends. If its context is not an Activity,
        /// nothing happens and the view stays.
        /// </summary>
        public static void RemoveViewWithFade(this ViewGroup viewGroup, View view)
        {
            (view?.Context as Android.App.Activity)?.RunOnUiThread(() =>
            {
                view?.Animate().Alpha(0).SetDuration(FadeInDuration).WithEndAction(new RunnableAction(() =>
                {
                    viewGroup.RemoveView(view);
                }));
            });
        }

        public static void SetRoundedCornerBackground(this View view, float cornerRadius, Color color)
        {
            var gradientDrawable = GenerateGradientDrawable(color);
            gradientDrawable.SetCornerRadius(cornerRadius);
            view.Background = gradientDrawable;
        }

        /// <summary>
        /// GradientDrawable expects eight values, given as x and y radius pairs for the top-left,
        /// top-right, bottom-right and bottom-left corners.
        /// </summary>
        public static void SetRoundedCornerBackground(this View view, float[] cornerRadiusArray, Color color)
        {
            var gradientDrawable = GenerateGradientDrawable(color);
            gradientDrawable.SetCornerRadii(cornerRadiusArray);
            view.Background = gradientDrawable;
        }

        /// <summary>
        /// The error page is tied to all four edges of the layout with a size of 0, so it covers
        /// the whole layout.
        /// </summary>
        public static void ShowErrorPage(this ConstraintLayout view, string orgScreen, string errorReport, string productNumber = null)
        {
            var errorPage = new ErrorPage(view.Context, orgScreen, errorReport, productNumber);
            view.AddView(errorPage);

            var constraintSet = new ConstraintSet();
            constraintSet.Clone(view);

            constraintSet.Connect(errorPage.Id, (int)ConstraintSet.Top, view.Id, (int)ConstraintSet.Top);
            constraintSet.Connect(errorPage.Id, (int)ConstraintSet.Start, view.Id, (int)ConstraintSet.Start);
            constraintSet.Connect(errorPage.Id, (int)ConstraintSet.End, view.Id, (int)ConstraintSet.End);
            constraintSet.Connect(errorPage.Id, (int)ConstraintSet.Bottom, view.Id, (int)ConstraintSet.Bottom);

            constraintSet.ConstrainWidth(errorPage.Id, 0);
            constraintSet.ConstrainHeight(errorPage.Id, 0);

            constraintSet.ApplyTo(view);
        }

        /// <summary>
        /// Only direct children change; deeper descendants keep their state.
        /// </summary>
        public static void EnableChildren(this ViewGroup view, bool isEnabled)
        {
            for (var i = 0; i < view.ChildCount; i++)
            {
                view.GetChildAt(i).Enabled = isEnabled;
            }
        }

        private static GradientDrawable GenerateGradientDrawable(Color color)
        {
            var gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            gradientDrawable.SetColor(color);
            return gradientDrawable;
        }

        /// <summary>
        /// The spinner type chooses the subclass; any value other than White or Grey gives the
        /// default spinner.
        /// </summary>
        private static BaseNextLoadingSpinnerView GetLoadingSpinner(NextLoadingSpinnerType spinnerType, Context context, bool hideInitial = false, float alpha = 0, int? backgroundColourId = null, float roundedCorners = 0, float elevationInDp = 0)
        {
            BaseNextLoadingSpinnerView nextLoadingSpinnerView;

            switch (spinnerType)
            {
                case NextLoadingSpinnerType.White:
                    nextLoadingSpinnerView = new NextLoadingSpinnerViewWhite(context, hideInitial);
                    break;
                case NextLoadingSpinnerType.Grey:
                    nextLoadingSpinnerView = new NextLoadingSpinnerViewGrey(context, hideInitial);
                    break;
                default:
                    nextLoadingSpinnerView = new NextLoadingSpinnerView(context, hideInitial);
                    break;
            }
            // Every spinner gets this same id, which RemoveNextLoadingSpinner relies on to find
            // it.
            nextLoadingSpinnerView.Id = Resource.Id.NextLoadingSpinnerViewId;
            nextLoadingSpinnerView.Alpha = alpha;
            nextLoadingSpinnerView.SetBackgroundResource(backgroundColourId ?? Resource.Color.next_white);

            // A non-zero radius replaces the plain background resource with a rounded shape. The
            // shape uses the same colour, resolved from the resource id to an ARGB value.
            if (roundedCorners != 0 && context != null)
            {
                var shape = new GradientDrawable();
                var colourId = ContextCompat.GetColor(context, backgroundColourId ?? Resource.Color.next_white);
                shape.SetColor(colourId);
                shape.SetCornerRadius(roundedCorners);
                nextLoadingSpinnerView.Background = shape;
            }

            if (elevationInDp != 0)
            {
                var converterProvider = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
                // Elevation is given in dp and converted to pixels, since View.Elevation takes
                // pixels.
                nextLoadingSpinnerView.Elevation = converterProvider.GetPixelFromDipsFloat(elevationInDp);
            }

            return nextLoadingSpinnerView;
        }

        /// <summary>
        /// Despite the name, a width and height of 0 with all four edges tied to viewB make viewA
        /// cover viewB's bounds, inset by the margin. Cloning first keeps every other constraint in
        /// the layout intact when the set is applied.
        /// </summary>
        private static void ConstrainViewACentralToViewB(this ConstraintLayout constraintLayout, View viewA, View viewB, int margin = 0)
        {
            var constraintSet = new ConstraintSet();

            constraintSet.Clone(constraintLayout);

            constraintSet.ConstrainWidth(viewA.Id, 0);
            constraintSet.ConstrainHeight(viewA.Id, 0);

            constraintSet.Connect(viewA.Id, (int)ConstraintSet.Start, viewB.Id, (int)ConstraintSet.Start, margin);
            constraintSet.Connect(viewA.Id, (int)ConstraintSet.Top, viewB.Id, (int)ConstraintSet.Top, margin);
            constraintSet.Connect(viewA.Id, (int)ConstraintSet.End, viewB.Id, (int)ConstraintSet.End, margin);
            constraintSet.Connect(viewA.Id, (int)ConstraintSet.Bottom, viewB.Id, (int)ConstraintSet.Bottom, margin);

            constraintSet.ApplyTo(constraintLayout);
        }

        /// <summary>
        /// The view's context must be an Activity, or the cast throws.
        /// </summary>
        private static void FadeIn(this View view)
        {
            ((Android.App.Activity)view.Context).RunOnUiThread(() =>
            {
                view.Animate().Alpha(1).SetDuration(FadeInDuration);
            });
        }

        private static void FadeInWithEndAction(this View view, RunnableAction runnableAction)
        {
            ((Android.App.Activity)view.Context).RunOnUiThread(() =>
            {
                view.Animate().Alpha(1).SetDuration(FadeInDuration).WithEndAction(runnableAction);
            });
        }
    }
}
