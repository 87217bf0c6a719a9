/*
 * Describes one row of a sofa, bed and chair option list, with a translated "Change …" title, the
 * name of the selected option and an optional image. GetView reuses the view it is given or
 * inflates sbc_option_item, then fills and styles the labels, and Glide loads the image. Rows
 * flagged as further-option cells hide the title and image and show only the selection text.
 */
using Android.Widget;
using Bumptech.Glide;
using Next.Droid.Platform.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    public class SBCOptionItem : IListViewItem
    {
        private readonly IAndroidLabelStyleApplicator _labelLabelStyleApplicator;
        private readonly ITranslationProvider _translationProvider;
        private readonly string _imageUrl;
        private readonly bool _isFurtherOptionCell;
        private readonly string _title;
        private readonly string _selectedOptionName;

        /// <summary>
        /// Holds the image view of the last view this item filled; each GetView call overwrites it.
        /// </summary>
        private ImageView _optionImageView;

        public SBCOptionItem(string title, string selectedOptionName, string imageUrl, bool isFurtherOptionCell, IAndroidLabelStyleApplicator labelStyleApplicator,
            ITranslationProvider translationProvider)
        {
            _title = title;
            _selectedOptionName = selectedOptionName;
            _imageUrl = imageUrl;
            _isFurtherOptionCell = isFurtherOptionCell;

            _labelLabelStyleApplicator = labelStyleApplicator;
            _translationProvider = translationProvider;
        }


        public Android.Views.View GetView(Android.Views.LayoutInflater inflater, Android.Views.View convertView)
        {
            Android.Views.View view;

            // A view passed in is reused as it is; the layout is inflated, with no parent, only
            // when none is given.
            if (convertView == null)
            {
                view = inflater.Inflate(Resource.Layout.sbc_option_item, null);
            }
            else
            {
                view = convertView;
            }

            var titleLabel = view.FindViewById<TextView>(Resource.Id.title_text);
            _labelLabelStyleApplicator.ApplyStyle(titleLabel, "SBCOptionCellTitleLabel");
            // The title replaces {0} in the translated format, so "Fabric" gives "Change Fabric"
            // when the translation leaves the text as it is.
            titleLabel.Text = string.Format(_translationProvider.Translate("Change {0}"), _title);

            var selectionLabel = view.FindViewById<TextView>(Resource.Id.selection_text);
            _labelLabelStyleApplicator.ApplyStyle(selectionLabel, "SBCOptionCellSelectionLabel");
            selectionLabel.Text = _selectedOptionName;

            // Setup the image view.
            _optionImageView = view.FindViewById<ImageView>(Resource.Id.option_image);
            // An image is requested only for normal rows that have a non-empty address;
            // further-option rows skip the load because their image is hidden below.
            if (!string.IsNullOrEmpty(_imageUrl) && !_isFurtherOptionCell)
            {
                Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(_imageUrl ?? string.Empty).Into(_optionImageView);
            }

            // Views are hidden for further-option rows and made visible again for normal rows, so a
            // reused view from such a row shows its title and image in a normal row.
            if (_isFurtherOptionCell)
            {
                titleLabel.Visibility = Android.Views.ViewStates.Gone;
                _optionImageView.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                titleLabel.Visibility = Android.Views.ViewStates.Visible;
                _optionImageView.Visibility = Android.Views.ViewStates.Visible;
            }

            return view;
        }

        /// <summary>
        /// Every item reports the same single view type, 0.
        /// </summary>
        public int GetViewType()
        {
            return 0;
        }
    }
}
