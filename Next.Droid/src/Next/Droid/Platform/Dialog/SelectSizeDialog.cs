/*
 * Hosts the size selector as a slide-up dialog and turns its listener callbacks into calls on the
 * LaunchSizeSelectorMessage it was given: adding to bag, choosing a size and showing the sizing
 * guide. Closing first runs the base dialog's removal and dismissal, then asks the fragment
 * provider to clean up the page content fragment.
 */
using System;
using System.Linq;
using AndroidX.Fragment.App;
using Android.OS;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Platform.Dialogs;
using TelmeZo.Infrastructure;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Android.SizingGuide;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.SizeSelection;
using AlmeTix.Shared.SizeSelector;

namespace Next.Droid.Platform.Dialog
{
	public class SelectSizeDialog : AnimatedDialog, ISizeSelectorListener
	{
		private readonly SizeSelectorViewModel _sizeSelectorViewModel;
		private readonly LaunchSizeSelectorMessage _sizeSelectorMessage;
		/// <summary>
		/// Both services are resolved from Ioc.Default when the dialog is constructed, so the
		/// container must be set up before any instance is created.
		/// </summary>
		private readonly IFragmentProvider _fragmentProvider = Ioc.Default.GetRequiredService<IFragmentProvider>();
		private readonly IServiceProvider _serviceProvider = Ioc.Default.GetRequiredService<IServiceProvider>();

		public SelectSizeDialog(SizeSelectorViewModel sizeSelectorViewModel, Fragment pageContentFragment, LaunchSizeSelectorMessage sizeSelectorMessage) : base(pageContentFragment)
		{
			_sizeSelectorViewModel = sizeSelectorViewModel;
			_sizeSelectorMessage = sizeSelectorMessage;
		}

		public override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetStyle(StyleNormal, Resource.Style.AnimatedDialog);
		}

		public void AddToBag()
		{
			var options = new LaunchSizeSelectorMessage.AddToBagOptions { IsSideAddToBagClicked = false };
			_sizeSelectorMessage.AddToBagAction(options);
			// Closes after the bag action, while AddCollectInStoreItemToBag below does not, so the
			// dialog stays open after a collect-in-store add.
			ClosePopup();
		}

		public void AddCollectInStoreItemToBag(string branchId)
		{
			var options = new LaunchSizeSelectorMessage.AddToBagOptions { IsSideAddToBagClicked = false, IsCollectInStore = true, CollectInStoreBranchId = branchId };
			_sizeSelectorMessage.AddToBagAction(options);
		}

		public void ConfirmSizeSelection(int sizeOptionIndex)
		{
			// If ProductItemInfoOptions is null or its lookup yields null, the same index is tried
			// against ProductPageDetailsViewModel.ActiveOptions, and when both give null, null is
			// passed on.
			_sizeSelectorMessage.SelectedSizeAction(_sizeSelectorMessage.ProductItemInfoOptions?.Options.ElementAtOrDefault(sizeOptionIndex) ??
													_sizeSelectorMessage.ProductPageDetailsViewModel?.ActiveOptions?.ElementAtOrDefault(sizeOptionIndex));
		}

		public override void ClosePopup()
		{
			base.ClosePopup();
			_fragmentProvider.CleanUpFormsPageFragment(PageContentFragment);
		}

		public void ClosePopup(Action completionAction)
		{
			ClosePopup();
		}

		public void ShowViewSizeGuide(int controlId, string itemNumber, SizingGuideVisibility sizingGuideStyle)
		{
			// The embedded guide needs both the new design style and a loaded SizeGuide; with the
			// new style but no SizeGuide, the message path below is taken.
			if (sizingGuideStyle == SizingGuideVisibility.ShowNewDesign && _sizeSelectorViewModel.SizeGuide != null)
			{
				var sizingGuideFragmentFactory = _serviceProvider.GetRequiredService<ISizingGuideFragmentFactory>();
				if (sizingGuideFragmentFactory != null)
				{
					var fragment = sizingGuideFragmentFactory.GetSizingGuideFragment(_sizeSelectorViewModel.SizeGuide, itemNumber, false);
					// Puts the guide into the view with id controlId among the page fragment's
					// child fragments, replacing whatever that view held, under the tag
					// SizingGuideEmbedded.
					if (fragment != null)
						PageContentFragment.ChildFragmentManager.BeginTransaction().Replace(controlId, fragment, "SizingGuideEmbedded").Commit();
				}
			}
			else
			{
				MessageHub.Current.Publish(new SizingGuideSelectedMessage(itemNumber, sizingGuideStyle, true, null));
			}
		}

		public void ToggleHeart()
		{
			// Not used on Android
		}
	}
}
