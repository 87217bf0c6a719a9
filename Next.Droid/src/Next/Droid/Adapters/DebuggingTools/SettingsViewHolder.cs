/*
 * Binds one row of a debug settings list and routes taps on it to that row's actions. UpdateUI has
 * to run before taps do anything, because the click handlers read the item it stores; until then
 * they find no item and do nothing. Divider rows draw as a centred grey header that shows only the
 * title. Every other row shows icon, title and subtitle in smaller type.
 */
using System;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Next.Droid.Platform.Enumerations;
using Next.Droid.Platform.Models;

namespace Next.Droid.Adapters.DebuggingTools
{
    public class SettingsViewHolder : RecyclerView.ViewHolder
    {
        private DebugSettingsMenuItem _menuItem;
        private readonly TextView _settingsTitleLabel;
        private readonly TextView _settingsSubtitleLabel;
        private readonly ImageView _settingsIconImage;

        public SettingsViewHolder(View itemView) : base(itemView)
        {
            _settingsIconImage = itemView.FindViewById<ImageView>(Resource.Id.settings_icon_image);
            _settingsTitleLabel = itemView.FindViewById<TextView>(Resource.Id.settings_title_label);
            _settingsSubtitleLabel = itemView.FindViewById<TextView>(Resource.Id.settings_subtitle_label);
            // Title and subtitle both run the same Action, so a tap on either text behaves alike;
            // the icon gets no handler here.
            _settingsTitleLabel.Click += ActionInvoke;
            _settingsSubtitleLabel.Click += ActionInvoke;
            // Only the title answers a long press.
            _settingsTitleLabel.LongClick += LongPressActionInvoke;
        }

        public void UpdateUI(DebugSettingsMenuItem menuItem)
        {
            // Kept for every row, headers too, so the click handlers run the row now shown.
            _menuItem = menuItem;
            if (menuItem.Type == DebugItemType.Divider)
            {
                _settingsTitleLabel.Text = menuItem.Title;
                _settingsTitleLabel.SetBackgroundColor(Color.LightGray);
                _settingsTitleLabel.TextAlignment = TextAlignment.Center;
                _settingsTitleLabel.SetTextSize(ComplexUnitType.Dip, 20);
                // Gone rather than Invisible, so the header collapses to the title's height.
                _settingsSubtitleLabel.Visibility = ViewStates.Gone;
                _settingsIconImage.Visibility = ViewStates.Gone;
            }
            else
            {
                _settingsTitleLabel.Text = menuItem.Title;
                _settingsTitleLabel.SetBackgroundColor(Color.White);
                _settingsTitleLabel.SetTextSize(ComplexUnitType.Dip, 15);

                // Visibility is set back explicitly because a recycled holder may last have shown
                // a divider, which hid these views.
                _settingsIconImage.Visibility = ViewStates.Visible;
                _settingsIconImage.SetImageDrawable(menuItem.Image);

                _settingsSubtitleLabel.Visibility = ViewStates.Visible;
                _settingsSubtitleLabel.Text = menuItem.Subtitle;
                _settingsSubtitleLabel.SetTextSize(ComplexUnitType.Dip, 10);
            }
        }

        /// <summary>
        /// The null checks let a tap pass silently before the first bind, or on an item that has no
        /// action.
        /// </summary>
        void ActionInvoke(object sender, EventArgs e) => _menuItem?.Action?.Invoke();
        void LongPressActionInvoke(object sender, EventArgs e) => _menuItem?.LongPressAction?.Invoke();
    }
}
