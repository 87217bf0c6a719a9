/*
 * Builds one RecyclerView row of a sizing guide from the table element at the row's position in
 * the view model. The row has a horizontal strip of segmented switch buttons and a vertical list
 * of tappable anchor links. The constructor resolves style services from the container, computes
 * button widths, then fills both containers. Selection lives in the Selected flags of the model's
 * switch items: a tap clears every flag, sets the tapped one, restyles the buttons from those
 * flags and reports the switch through SwitchSelected. Link taps are passed to LinkClickedAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using TelmeZo;
using TelmeZo.Infrastructure;
using TelmeZo.ViewModels;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.SizeGuide;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.SizingGuide
{
    public class SizingGuideControlsViewHolder : RecyclerView.ViewHolder
    {
        private SizingGuideViewModel SizingGuideViewModel;
        private int position;
        private LinearLayout ToggleMeasurementsContainer;
        private LinearLayout AnchorLinkContainer;
        private View CurrentView { get; set; }
        private float ToggleMeasurementsContainerWidth { get; set; }
        private float ToggleMeasurementsItemWidth { get; set; }
        /// <summary>
        /// Element at this row's position, taken from the same model list, so its switches are the
        /// objects whose Selected flags the click handler changes.
        /// </summary>
        private SizingGuideTableElement DataElement;
        /// <summary>
        /// Margin in dp, turned into pixels and taken off half the screen width when sizing the
        /// switch strip.
        /// </summary>
        private int MarginSize = 32;
        private DisplayMetrics _displayMetrics;


        private readonly IAndroidLabelStyleApplicator labelStyleApplicator;
        private readonly IAndroidViewStyleApplicator viewStyleApplicator;
        private readonly IAndroidButtonStyleApplicator buttonStyleApplicator;
        private readonly IClientSession clientSession;


        public Action<SizeGuideLinks> LinkClickedAction { get; set; }
        public Action<SizeGuideSwitch> SwitchSelected { get; set; }

        /// <summary>
        /// Created in AddSwitchButtons before any CreateSwitchButton call, because each created
        /// button is appended here in switch order.
        /// </summary>
        public List<Button> SwitchButtons { get; set; }

        public SizingGuideControlsViewHolder(View currentView, SizingGuideViewModel SizingGuideViewModel, int position, Action<SizeGuideSwitch> switchLinkClicked, Action<SizeGuideLinks> anchorLinkClicked) : base(currentView)
        {
            labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
            viewStyleApplicator = Ioc.Default.GetRequiredService<IAndroidViewStyleApplicator>();
            buttonStyleApplicator = Ioc.Default.GetRequiredService<IAndroidButtonStyleApplicator>();
            clientSession = Ioc.Default.GetRequiredService<IClientSession>();

            this.SizingGuideViewModel = SizingGuideViewModel;
            this.position = position;
            // ElementAtOrDefault yields null when position is past the end of the element list.
            DataElement = this.SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position);
            CurrentView = currentView;
            SwitchSelected = switchLinkClicked;
            LinkClickedAction = anchorLinkClicked;
            // Widths must be computed first, since CreateSwitchButton reads
            // ToggleMeasurementsItemWidth when SetUpViews builds the buttons.
            PrepareSizingMeasurements();
            SetUpViews();
        }

        private void PrepareSizingMeasurements()
        {
            _displayMetrics = Android.App.Application.Context.Resources.DisplayMetrics;
            // Half the screen width minus the margin in pixels, e.g. width 1080 and density 2.0
            // give 1080 / 2 - 64 = 476.
            ToggleMeasurementsContainerWidth = Convert.ToInt32(DeviceDetail.Current.Device.Screen.Width) / 2 - (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, MarginSize, _displayMetrics));

            // Float division splits the strip evenly, e.g. 476 / 3 = 158.67, which becomes 158
            // when cast to int for the layout width.
            ToggleMeasurementsItemWidth = ToggleMeasurementsContainerWidth / DataElement.Switches.Count;
        }

        private void SetUpViews()
        {
            ToggleMeasurementsContainer = CurrentView.FindViewById<LinearLayout>(Resource.Id.toggleMeasurementsContainer);
            // SetMinimumHeight takes pixels, so this is 100 px regardless of density.
            ToggleMeasurementsContainer.SetMinimumHeight(100);
            AddSwitchButtons();

            AnchorLinkContainer = CurrentView.FindViewById<LinearLayout>(Resource.Id.anchorLinkContainer);
            AnchorLinkContainer.Orientation = Orientation.Vertical;
            AddAnchorLinks();
        }

        private Button CreateSwitchButton(int itemNumber, SizeGuideSwitch switchItem)
        {
            var switchButton = new Button(CurrentView.Context);

            // A fixed height of 50 dp, converted to pixels for the current density.
            var height = (int)(TypedValue.ApplyDimension(ComplexUnitType.Dip, 50, (_displayMetrics)));
            switchButton.LayoutParameters = new ViewGroup.LayoutParams((int)ToggleMeasurementsItemWidth, height);

            switchButton.Text = switchItem.Value.ToUpper();
            switchButton.SetMaxLines(1);
            switchButton.Ellipsize = TextUtils.TruncateAt.End;
            SetButtonBackground(switchButton, itemNumber, switchItem);
            buttonStyleApplicator.ApplyStyle(switchButton, "SizingGuideSwitchButton");

            // An item already flagged in the model is shown selected. UpdateSwitchButtonUI
            // restyles only buttons already in the container, and this one is added after return,
            // so its own background comes from SetButtonBackground.
            if (SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position)?.Switches?.ElementAtOrDefault(itemNumber).Selected == true)
            {
                SetSelectedButton(switchButton);
            }
            else if (DataElement.Switches.Any(x => x.Selected) == false && (DataElement.Switches.Count == 1 ||
                      (DataElement.Switches.Count > 1 && (itemNumber == 0))))
            {
                // Default selection: with no switch flagged, the first (or only) switch is
                // flagged. The flag is set before restyling so SetButtonBackground picks the
                // Selected appearance for it.
                if (SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position)?.Switches?.ElementAtOrDefault(itemNumber)?.Selected != null)
                {
                    SizingGuideViewModel.sizeGuideElementList.Elements.ElementAtOrDefault(position).Switches.ElementAtOrDefault(itemNumber).Selected = true;
                }
                SetButtonBackground(switchButton, itemNumber, switchItem);
                SetSelectedButton(switchButton);
            }

            // Tap handler: every model flag is cleared and only the tapped index set. Then all
            // buttons are restyled, and finally SwitchSelected is invoked, so that delegate must
            // not be null.
            switchButton.Click += delegate
            {
                var switchItenList = SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position)?.Switches;
                if (switchItenList != null)
                {
                    for (var index = 0; index < switchItenList.Count; index++)
                    {
                        if (SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position)?.Switches?.ElementAtOrDefault(index)?.Selected != null)
                        {
                            SizingGuideViewModel.sizeGuideElementList.Elements.ElementAtOrDefault(position).Switches.ElementAtOrDefault(index).Selected = false;
                        }
                    }
                    if (SizingGuideViewModel?.sizeGuideElementList?.Elements?.ElementAtOrDefault(position)?.Switches?.ElementAtOrDefault(itemNumber)?.Selected != null)
                    {
                        SizingGuideViewModel.sizeGuideElementList.Elements.ElementAtOrDefault(position).Switches.ElementAtOrDefault(itemNumber).Selected = true;
                    }
                }
                // Update the UI based on the selected switch
                UpdateUIForSwitches(switchButton);
                SwitchSelected.Invoke(switchItem);
            };

            // Appended in switch order, so the list index matches the switch index.
            SwitchButtons.Add(switchButton);

            return switchButton;
        }
          
        /// <summary>
        /// Picks one of eight appearance names from the item's place in the strip and its Selected
        /// flag. For right-to-left languages, start and end are swapped: with three switches, an
        /// unselected item 0 gets "SizingGuideEndSwitch".
        /// </summary>
        private void SetButtonBackground(Button button, int ItemNumber, SizeGuideSwitch switchItem)
        {
            string appearance = null;
            var isRightToLeft = clientSession.Country.SelectedLanguage.IsRightToLeft;

            // Case: Single item
            if (ItemNumber == 0 && ItemNumber == DataElement.Switches.Count - 1)
            {
                appearance = switchItem.Selected ? "SizingGuideSingleSwitchSelected" : "SizingGuideSingleSwitch";
            }
            // Case: First item
            else if (ItemNumber == 0)
            {
                appearance = isRightToLeft ? switchItem.Selected ? "SizingGuideEndSwitchSelected" : "SizingGuideEndSwitch" : switchItem.Selected ? "SizingGuideStartSwitchSelected" : "SizingGuideStartSwitch";
            }
            // Case: Last item
            else if (ItemNumber == DataElement.Switches.Count - 1)
            {
                appearance = isRightToLeft ? switchItem.Selected ? "SizingGuideStartSwitchSelected" : "SizingGuideStartSwitch" : switchItem.Selected ? "SizingGuideEndSwitchSelected" : "SizingGuideEndSwitch";
            }
            // Case: Mid item
            else
            {
                appearance = switchItem.Selected ? "SizingGuideMidSwitchSelected" : "SizingGuideMidSwitch";
            }
            // The chosen style is applied even when the button already has one, so restyling after
            // a selection change replaces the old appearance.
            viewStyleApplicator.ApplyStyle(button, appearance);
        }

        private void AddSwitchButtons()
        {
            var itemNumber = 0;
            SwitchButtons = new List<Button>();
            // Prepare button
            foreach (var switchItem in DataElement.Switches)
            {
                ToggleMeasurementsContainer.AddView(CreateSwitchButton(itemNumber, switchItem));
                itemNumber++;
            }
        }
     
        /// <summary>
        /// Restyles each button from the model switch at the same index, so backgrounds follow the
        /// model flags rather than the views' Selected state.
        /// </summary>
        private void UpdateSwitchButtonUI()
        {
            var itemNumber = 0;
            for (var i = 0; i < ToggleMeasurementsContainer.ChildCount; i++)
            {
                // Stops at the shorter of the child list and the switch list, so an extra child
                // never indexes past the switches.
                if (i >= DataElement.Switches.Count)
                {
                    break;
                }

                var button = ToggleMeasurementsContainer.GetChildAt(i) as Button;
                SetButtonBackground(button, itemNumber, DataElement.Switches[i]);

                itemNumber++;
            }
        }

        private void UpdateUIForSwitches(Button switchButton)
        {
            ResetSwitchUI();
            SetSelectedButton(switchButton);
        }

        /// <summary>
        /// Clears every button's view Selected state. The backgrounds are still computed from the
        /// model flags, which the tap handler has already updated.
        /// </summary>
        private void ResetSwitchUI()
        {
            foreach (var button in SwitchButtons)
            {
                button.Selected = false;
            }

            UpdateSwitchButtonUI();
        }

        /// <summary>
        /// Marks the view as selected, then restyles all buttons from the model flags.
        /// </summary>
        private void SetSelectedButton(Button switchButton)
        {
            switchButton.Selected = true;
            UpdateSwitchButtonUI();
        }

        /// <summary>
        /// Each link becomes a TextView. The foreach variable is captured per iteration, so each
        /// tap reports its own link, and LinkClickedAction must be set before a tap.
        /// </summary>
        private void AddAnchorLinks()
        {
            foreach (var link in DataElement.links)
            {
                var textView = new TextView(CurrentView.Context)
                {
                    Text = link.Text
                };
                textView.Click += (s,e) =>
                {
                    LinkClickedAction.Invoke(link);
                };
                labelStyleApplicator.ApplyStyle(textView, "SizingGuideLink");
                AnchorLinkContainer.AddView(textView);
            }
        }
    }
}
