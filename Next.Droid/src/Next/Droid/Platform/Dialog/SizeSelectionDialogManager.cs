using System;
using AndroidX.Fragment.App;
using TinyMessenger;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.DependencyInjection;
using AlmeTix.Shared.Messages;
using AlmeTix.Shared.SizeSelection;

namespace Next.Droid.Platform.Dialog
{
	/// <summary>
	/// Opens the size selection tray (sizes, sizing guide, stock check and reserve) for a size
	/// selector message, in a SelectSizeDialog that answers the tray's choices to the message. The
	/// tray's dismiss closes the dialog.
	/// </summary>
	public class SizeSelectionDialogManager
	{
		private readonly ITinyMessengerHub _messengerHub;
		private readonly IServiceProvider _serviceProvider;
		private readonly IFragmentProvider _fragmentProvider;

		public SizeSelectionDialogManager(ITinyMessengerHub messengerHub, IServiceProvider serviceProvider, IFragmentProvider fragmentProvider)
		{
			_messengerHub = messengerHub;
			_serviceProvider = serviceProvider;
			_fragmentProvider = fragmentProvider;
		}

		public void ShowDialog(LaunchSizeSelectorMessage sizeSelectorMessage, FragmentActivity activity)
		{
			var viewModel = _serviceProvider.Construct<SizeSelectionViewModel>();
			// The product comes from the item options first, then from the product page model; with
			// neither there is nothing to choose from and no tray opens.
			if (sizeSelectorMessage.ProductItemInfoOptions is { } options)
			{
				viewModel.LoadProduct(options.IsSaleEventItem, options.Options, options.ActiveOption, options.RawItemNumber, null,
					viewModel.ShouldShowSizingGuideElement(sizeSelectorMessage.HasSizeGuide), sizeSelectorMessage.ProductTitle, sizeSelectorMessage.FindSimilarItemContext);
			}
			else if (sizeSelectorMessage.ProductPageDetailsViewModel is { } pdp)
			{
				viewModel.LoadProduct(false, pdp.ActiveOptions, pdp.ActiveOption, pdp.ItemNumber, pdp.ClearanceItemInfoItem,
					viewModel.ShouldShowSizingGuideElement(sizeSelectorMessage.HasSizeGuide), sizeSelectorMessage.ProductTitle, sizeSelectorMessage.FindSimilarItemContext);
			}
			else
			{
				return;
			}

			var fragment = _fragmentProvider.CreateFragment(viewModel, activity);
			var dialog = new SelectSizeDialog(null, fragment, sizeSelectorMessage);
			viewModel.SetSizeSelectorListener(dialog);

			TinyMessageSubscriptionToken dismissToken = null;
			dismissToken = _messengerHub.Subscribe<DismissSizeSelectionMessage>(message =>
			{
				_messengerHub.Unsubscribe<DismissSizeSelectionMessage>(dismissToken);
				activity.RunOnUiThread(() =>
				{
					dialog.ClosePopup();
					message.CompletionAction?.Invoke();
				});
			});
			dialog.Show(activity.SupportFragmentManager, "SizeSelectionPopup");
		}
	}
}
