/*
 * A side button that inflates a layout holding an icon, a background frame and a translated label,
 * styles them through injected applicators and raises Clicked when the frame is tapped.
 * QueueAnimation shrinks the icon and frame, then posts SlideAnimate so it runs after layout, when
 * view widths are known. SlideAnimate scales the icon in, then one value animator widens the frame
 * while revealing the label and a second one collapses it again. Both animators report to
 * OnAnimationUpdate through the listener interface, which keeps the frame width and the label clip
 * in step.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;

namespace AlmeTix.Android.Controls;

public class SideAddToBagButton : RelativeLayout, ValueAnimator.IAnimatorUpdateListener
{
    private ImageView? _imageView;
    private FrameLayout? _backgroundFrame;
    private TextView? _textView;
    private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
    private readonly IAndroidViewStyleApplicator _viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
    private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();
    
    public event EventHandler? Clicked;

    public SideAddToBagButton(Context context) : base(context)
    {
        SetupControl(context);
    }

    public SideAddToBagButton(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
    {
        SetupControl(context);
    }

    public void QueueAnimation()
    {
        _imageView!.ScaleX = 0f;
        _imageView.ScaleY = 0f;
        SetBackgroundWidth(0);
        // Posting defers the animation until the view has been laid out; before that the Width
        // values used by SlideAnimate can still be zero.
        Post(SlideAnimate);
    }

    void ValueAnimator.IAnimatorUpdateListener.OnAnimationUpdate(ValueAnimator? animation)
    {
        if (animation?.AnimatedValue == null)
        {
            return;
        }

        // The value is the number of label pixels to reveal; the frame becomes icon width plus
        // that, e.g. icon 48 and value 100 give 148.
        var width = (int)animation.AnimatedValue;

        SetBackgroundWidth(_imageView!.Width + width);

        var clipBounds = new global::Android.Graphics.Rect();
        // Starts from the label's currently visible rectangle, which is then narrowed to the
        // revealed strip.
        _textView!.GetLocalVisibleRect(clipBounds);

        if (_textView.LayoutDirection == LayoutDirection.Ltr)
        {
            // Left-to-right keeps only the rightmost width pixels visible; the right-to-left
            // branch mirrors this from the left edge.
            clipBounds.Left = clipBounds.Right - width;
        }
        else
        {
            clipBounds.Right = clipBounds.Left + width;
        }

        _textView.ClipBounds = clipBounds;
    }

    private void SetupControl(Context context)
    {
        var newView = LayoutInflater.From(context).Inflate(Resource.Layout.side_add_to_bag, null, false);
        AddView(newView);

        _imageView = FindViewById<ImageView>(Resource.Id.SideAddToBagImageView);
        _backgroundFrame = FindViewById<FrameLayout>(Resource.Id.SideAddToBagBackgroundFrame);
        _textView = FindViewById<TextView>(Resource.Id.SideAddToBagTextView);

        _textView!.Text = _translationProvider.Translate("Add To Bag");
        ContentDescription = _textView.Text;

        _imageView!.SetImageResource(Resources!.GetIdentifier("add_to_bag", "drawable", context.PackageName));
        _viewStyleApplicator.ApplyStyle(_imageView, "SideAddToBagView");
        _viewStyleApplicator.ApplyStyle(_backgroundFrame!, "SideAddToBagView");
        
        _labelStyleApplicator.ApplyStyle(_textView, "SideAddToBagLabel");

        // Only the background frame is wired to Clicked, so taps elsewhere in the control do not
        // raise it.
        _backgroundFrame!.Click += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
    }

    private void SlideAnimate()
    {
        _textView!.Visibility = ViewStates.Visible;

        var imageViewWidth = _imageView!.Width / 2;
        // Slide distance is label width plus half the icon width, e.g. label 200 and icon 48 give
        // 224.
        var pathLength = _textView.Width + imageViewWidth;
        // An empty clip rectangle hides the label until the first update widens it.
        _textView.ClipBounds = new global::Android.Graphics.Rect();
        _imageView.ScaleX = 0;

        var leftToRightAnimator = GetSlideAnimator(pathLength, 100, false);
        var rightToLeftAnimator = GetSlideAnimator(pathLength, 1500, true);

        var imageViewIconAnimatorX = ObjectAnimator.OfFloat(_imageView, "ScaleX", 0f, 1f);
        var imageViewIconAnimatorY = ObjectAnimator.OfFloat(_imageView, "ScaleY", 0f, 1f);

        imageViewIconAnimatorX.SetDuration(300);
        imageViewIconAnimatorY.SetDuration(300);

        var animatorSet = new AnimatorSet();

        // Order: icon X and Y scale together for 300 ms, then the slide-out runs, then the
        // slide-back starts after its 1500 ms delay; the whole set waits 500 ms first.
        animatorSet.Play(imageViewIconAnimatorX).With(imageViewIconAnimatorY);
        animatorSet.Play(imageViewIconAnimatorY).Before(leftToRightAnimator);
        animatorSet.Play(rightToLeftAnimator).After(leftToRightAnimator);

        animatorSet.StartDelay = 500;
        animatorSet.Start();
    }

    private Animator GetSlideAnimator(int pathLength, int startDelay, bool isReverse)
    {
        // Reverse runs from pathLength down to 0, collapsing the frame and hiding the label again.
        var animator = isReverse
            ? ValueAnimator.OfInt(pathLength, 0)!
            : ValueAnimator.OfInt(0, pathLength)!;

        animator.AddUpdateListener(this);
        animator.SetDuration(200);
        animator.StartDelay = startDelay;

        return animator;
    }

    private void SetBackgroundWidth(int width)
    {
        var layoutParams = _backgroundFrame!.LayoutParameters;
        // Without layout parameters the width change is skipped silently.
        if (layoutParams == null)
        {
            return;
        }
        
        layoutParams.Width = width;
        _backgroundFrame.LayoutParameters = layoutParams;
    }
}
