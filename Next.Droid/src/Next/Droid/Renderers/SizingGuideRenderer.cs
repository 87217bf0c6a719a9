/*
 * Gives a Forms view bound to a SizeSelectorViewModel an empty native LinearLayout and records
 * that layout's id in the view model's ControlId; other binding contexts get no native control.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AlmeTix.Shared.SizeSelector;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Renderers
{
	public class SizingGuideRenderer : ViewRenderer
	{
		public SizingGuideRenderer(Context context): base(context) 
		{ 
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.View> e)
		{
			if (e.NewElement?.BindingContext is SizeSelectorViewModel sizeSelectorViewModel)
			{
				// EnsureId assigns a view id so that Control.Id below can serve as a container id.
				this.EnsureId();
				base.SetNativeControl(new LinearLayout(Context));
				sizeSelectorViewModel.ControlId = Control.Id;
			}
		}
	}
}
