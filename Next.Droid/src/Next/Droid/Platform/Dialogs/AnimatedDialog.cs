/*
 * A full-screen dialog fragment that shows a given page fragment inside a layout, sliding it up
 * from the bottom on open and down on Back. The _outAnim flag, set by whichever animation was
 * built last, tells OnAnimationEnd whether to dim the background after sliding in or to close
 * after sliding out. Closing removes the page fragment, then dismisses.
 */
using AndroidX.Fragment.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using System;
using Xamarin.Essentials;

namespace Next.Droid.Platform.Dialogs
{
	[ObsoleteAttribute("Use AlmeTix.Android.Controls.AnimatedDialog")]
	public class AnimatedDialog : DialogFragment, Animation.IAnimationListener, IDialogInterfaceOnKeyListener
	{
		protected View ContainerView { get; private set; }
		protected Fragment PageContentFragment { get; }

		bool _outAnim;

		public AnimatedDialog(Fragment pageContentFragment)
		{
			PageContentFragment = pageContentFragment;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			SetPageContent();
			ContainerView = inflater.Inflate(Resource.Layout.animated_dialog, container, false);
			// The window background is made transparent so only the inflated layout and, later,
			// its dim colour show.
			Dialog?.Window?.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			ContainerView.StartAnimation(AnimationIn());
			return ContainerView;
		}

		public override void OnStart()
		{
			base.OnStart();
			Dialog?.Window?.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
			Dialog?.SetOnKeyListener(this);
		}

		void SetPageContent()
		{
			ChildFragmentManager.BeginTransaction().Replace(Resource.Id.webFragment, PageContentFragment).Commit();
		}

		protected void RemovePageContent()
		{
			if (PageContentFragment.IsAdded && !PageContentFragment.IsDetached)
			{
				var transaction = ChildFragmentManager.BeginTransaction();
				transaction.Remove(PageContentFragment);
				// Android refuses a plain Commit once the fragment manager's state is saved, so
				// the loss-tolerant commit is used in that case.
				if (!ChildFragmentManager.IsStateSaved)
				{
					transaction.Commit();
				}
				else
				{
					transaction.CommitAllowingStateLoss();
				}
			}
		}

		protected AnimationSet AnimationIn()
		{
			_outAnim = false;
			var animationSet = new AnimationSet(true);
			var localizedDeviceHeight = DeviceDisplay.MainDisplayInfo.Height.ToString();
			// Starts one full display height below its final place, in pixels from DeviceDisplay,
			// and slides to 0 over 300 ms.
			TranslateAnimation anim = new(0, 0, float.Parse(localizedDeviceHeight), 0)
			{
				Duration = 300
			};
			anim.SetInterpolator(Activity, Android.Resource.Interpolator.AccelerateDecelerate);
			anim.SetAnimationListener(this);
			animationSet.AddAnimation(anim);
			return animationSet;
		}

		protected AnimationSet AnimationOut()
		{
			_outAnim = true;
			// Clears the dim backdrop before the content slides down.
			ContainerView.SetBackgroundColor(Color.Transparent);
			var animationSet = new AnimationSet(true);
			float deviceHeight = float.Parse(DeviceDisplay.MainDisplayInfo.Height.ToString());
			TranslateAnimation anim = new(0, 0, 0, deviceHeight)
			{
				Duration = 300
			};
			anim.SetInterpolator(Activity, Android.Resource.Interpolator.AccelerateDecelerate);
			anim.SetAnimationListener(this);
			animationSet.AddAnimation(anim);
			return animationSet;
		}

		public void OnAnimationEnd(Animation animation)
		{
			if (_outAnim)
			{
				ClosePopup();
				return;
			}
			// After the slide-in, the container gets a translucent black backdrop with alpha 80 of
			// 255.
			ContainerView.SetBackgroundColor(Color.Argb(80, 0, 0, 0));
		}

		public bool OnKey(IDialogInterface dialog, [Android.Runtime.GeneratedEnum] Keycode keyCode, KeyEvent e)
		{
			// Only the key-down of Back is consumed; it starts the slide-out, whose end calls
			// ClosePopup, and other keys return false for default handling.
			if (keyCode == Keycode.Back && e.Action == KeyEventActions.Down)
			{
				_outAnim = true;
				ContainerView.StartAnimation(AnimationOut());
				return true;
			}
			return false;
		}

		public virtual void ClosePopup()
		{
			RemovePageContent();
			Dismiss();
		}

		public void OnAnimationRepeat(Animation animation) { }

		public void OnAnimationStart(Animation animation) { }
	}
}
