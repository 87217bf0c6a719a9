/*
 * Builds the views for an A to Z brand directory: a RecyclerView adapter shows banner images
 * loaded by URL through Glide, and an expandable list adapter shows one group per active letter
 * with that letter's brand names beneath it. Group headers and child rows both come from one
 * shared GetView. It picks a header, a single-line link row or a multi-column table from the child
 * position and a column count worked out from the screen width in dips. A tap on a banner reports
 * its adapter position, and a tap on a brand reports its group and child index, through callbacks
 * the owner supplies.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Activities;
using System;
using System.Collections.Generic;
using System.Linq;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models.AZBrands;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;

namespace Next.Droid.Adapters.AZBrands
{
    /// <summary>
    /// Shows one banner image per entry in CategoryBanner; the list can be replaced through the
    /// setter, and a null list yields zero items.
    /// </summary>
    public class BrandsBannerAdapter : RecyclerView.Adapter
    {
        public List<BrandBannerModel> CategoryBanner { get; set; }
        /// <summary>
        /// Receives the adapter position of a tapped banner; when left null, taps do nothing.
        /// </summary>
        public Action<int> ItemSelectedCallback;

        public BrandsBannerAdapter()
        {
        }

        public override int ItemCount => CategoryBanner?.Count ?? 0;


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // A holder of any other type is skipped instead of being cast.
            var itemHolder = holder as BrandsBannerItemHolder;
            if (itemHolder == null)
            {
                return;
            }

            // ElementAtOrDefault gives a null item past the end of the list, and a null image URL
            // is then passed on to the holder.
            var item = CategoryBanner.ElementAtOrDefault(position);
            // The previous bitmap and background are cleared first, so a recycled holder does not
            // keep showing its last banner while the new one loads.
            itemHolder.ReleaseImage();
            itemHolder.LoadBrandImage(item?.Image);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.brand_banner_item_layout, parent, false);

            var itemHolder = new BrandsBannerItemHolder(itemView);
            // The handler is attached once per holder and reads AdapterPosition when the tap
            // happens, so it reports the row's current position rather than the one the holder was
            // created for.
            itemView.Click += (object o, EventArgs s) => ItemSelectedCallback?.Invoke(itemHolder.AdapterPosition);

            return itemHolder;
        }
    }

    public class BrandsBannerItemHolder : RecyclerView.ViewHolder
    {
        public ImageView BannerImage { get; set; }

        public BrandsBannerItemHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BrandsBannerItemHolder(View itemView) : base(itemView)
        {
            // The ImageView is looked up once when the holder is created and then reused on every
            // bind.
            BannerImage = itemView.FindViewById<ImageView>(Resource.Id.imageView);
        }

        public void ReleaseImage()
        {
            BannerImage.SetImageBitmap(null);
            // Resource id 0 removes any background drawable from the image view.
            BannerImage.SetBackgroundResource(0);
        }

        public void LoadBrandImage(string url)
        {
            // Glide is bound to the current activity from Xamarin.Essentials, so the load follows
            // that activity's lifecycle rather than the holder's own context.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity).Load(url).Into(BannerImage);
        }
    }

    /// <summary>
    /// Expandable list with one group per letter in ActiveAlphabet; BrandDirectories is read with
    /// the same group index, so the two lists have to line up position by position.
    /// </summary>
    public class BrandsCategoriesAdapter : BaseExpandableListAdapter
    {
        public List<string> ActiveAlphabet;
        public List<BrandDirectoryModel> BrandDirectories;
        /// <summary>
        /// Holds a value from 1 to 3, set by UpdateNumberOfColumns from the screen width.
        /// </summary>
        public int NumberOfColumns { get; set; }
        public bool SetLandscapeLayout { get; set; }

        public override int GroupCount
        {
            // One group is reported per active letter; with a null alphabet
            // the count is zero.
            get { return ActiveAlphabet?.Count() ?? 0; }
        }

        /// <summary>
        /// The group and child ids are the constant 1, so they are reported as not stable.
        /// </summary>
        public override bool HasStableIds
        {
            get
            {
                return false;
            }
        }

        private LayoutInflater inflator;
        private Context context;
        private View currentView;
        /// <summary>
        /// All three services are resolved from the Ioc container when the adapter is constructed,
        /// and GetRequiredService throws if any of them is not registered.
        /// </summary>
        private readonly IPixelDipConverterProvider pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        private readonly IControlStyleProvider _styleProvider = Ioc.Default.GetRequiredService<IControlStyleProvider>();
        private readonly IAndroidLabelStyleApplicator labelApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        /// <summary>
        /// Receives the group index and the brand's index within that group when a brand is tapped.
        /// </summary>
        public Action<int, int> CallbackAction;

        public BrandsCategoriesAdapter(Context context, List<string> activeAlphabet, List<BrandDirectoryModel> brandDirectories, bool useLandscape, Action<int, int> callbackAction)
        {
            this.context = context;
            this.inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            this.SetLandscapeLayout = useLandscape;
            // Runs after the context field is set, because the calculation reads the context's
            // display metrics.
            UpdateNumberOfColumns();
            ActiveAlphabet = activeAlphabet;
            BrandDirectories = brandDirectories;
            CallbackAction = callbackAction;
        }

        public void UpdateNumberOfColumns()
        {
            // The screen width in pixels is converted to dips. Up to 360 gives one column, 361 to
            // 480 gives two, and anything wider gives three, so 411 dips gives two columns.
            int width = pixelDipConverter.GetDipsFromPixel(context.Resources.DisplayMetrics.WidthPixels);
            int columns = 1;
            if (width > 360)
            {
                columns = 2;
            }
            if (width > 480)
            {
                columns = 3;
            }
            NumberOfColumns = columns;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // With several columns, every brand in the group is drawn as one table inside a single
            // child view, so each group reports one child.
            if (NumberOfColumns > 1)
            {
                return 1;
            }

            // With one column each brand is its own child, since Count divided by 1 is the count;
            // a missing directory or label list gives 0.
            return BrandDirectories.ElementAtOrDefault(groupPosition)?.BrandLabels?.Count() / NumberOfColumns ?? 0;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // A null isExpanded together with a child position makes GetView build a row instead
            // of a header.
            return GetView(groupPosition, null, childPosition, isLastChild, convertView, parent);
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return 1;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // A null child position sends GetView down the header branch.
            return GetView(groupPosition, isExpanded, null, null, convertView, parent);
        }

        private View GetView(int groupPosition, bool? isExpanded, int? childPosition, bool? isLastChild, View convertView, ViewGroup parent)
        {
            currentView = convertView;

            // A child position of zero or more means a child row; a null position is treated as -1
            // and falls through to the header branch.
            if ((childPosition ?? -1) > -1)
            {
                // Child / Items
                if (NumberOfColumns == 1)
                {
                    // Single-column rows go through GetLinkView, which can reuse convertView.
                    BrandLabelModel model = this.BrandDirectories.ElementAtOrDefault(groupPosition).BrandLabels.ElementAtOrDefault(childPosition.Value);
                    return GetLinkView(model.Name, parent, convertView, groupPosition, childPosition);
                }

                // Multi-column children are inflated fresh on every call without reusing
                // convertView, and AddToLayout fills the table with every brand in the group.
                var mainLayout = (RelativeLayout)inflator.Inflate(Resource.Layout.az_brands_item_layout, parent, false);
                var tableLayout = mainLayout.FindViewById<TableLayout>(Resource.Id.tableLayout1);
                AddToLayout(parent, tableLayout, groupPosition, this.BrandDirectories.ElementAtOrDefault(groupPosition).BrandLabels, NumberOfColumns);
                return mainLayout;
            }
            else
            {
                // Header
                var currentView = GetHeaderView(this.ActiveAlphabet.ElementAtOrDefault(groupPosition), parent, convertView);
                // The arrow drawable is set again on each call because header views can be
                // recycled.
                var arrow = currentView.FindViewById<ImageView>(Resource.Id.imageView1);
                arrow.SetImageResource(Resource.Drawable.ic_up_arrow);
                // A zero-duration rotation with FillAfter holds the arrow at 180 degrees when the
                // group is expanded and at 0 when it is collapsed, with no visible animation.
                if (isExpanded == true)
                {
                    RotateArrow(arrow, 0, 0, 180, 180);
                }
                else
                {
                    RotateArrow(arrow, 0, 0, 0, 0);
                }
                return currentView;
            }
        }


        private View GetHeaderView(string headerText, ViewGroup parent, View convertView)
        {
            // A recycled view is reused only when its Tag reads header; any other view is replaced
            // by a freshly inflated header layout.
            if (convertView == null || (convertView != null && convertView.Tag?.ToString() != "header"))
            {
                convertView = inflator.Inflate(Resource.Layout.az_brands_header_layout, parent, false);
            }
            var label = convertView.FindViewById<Next.Droid.Platform.Controls.TextViewWithCustomFont>(Resource.Id.textView2);
            label.Text = headerText;

            // The header background colour comes from the named style; when the style has no
            // colour, the layout's own background stays.
            var style = _styleProvider.GetStyle<ViewControlStyle>("AZBrandHeaderView");
            if (style.BackgroundColour.HasValue)
            {
                convertView.SetBackgroundColor(style.BackgroundColour.Value.ToAndroid());
            }

            return convertView;
        }

        private View GetLinkView(string linkText, ViewGroup parent, View convertView, int groupPosition, int? childPosition)
        {
            // A recycled view is reused only when its Tag reads link; any other view is replaced
            // by a freshly inflated link layout.
            if (convertView == null || convertView.Tag?.ToString() != "link")
            {
                convertView = inflator.Inflate(Resource.Layout.az_brands_link_item_layout, parent, false);
            }
            // The root of the link layout has to be the custom text view itself, because the cast
            // throws for any other view.
            Next.Droid.Platform.Controls.TextViewWithCustomFont label = (Next.Droid.Platform.Controls.TextViewWithCustomFont)convertView;
            label.Text = linkText;
            label.SetMaxLines(1);
            label.Ellipsize = Android.Text.TextUtils.TruncateAt.End;

            // The view carries its own group and child index in Tag, and BrandClicked reads them
            // back from there.
            convertView.Tag = new BrandSelectedJavaObject() { GroupPosition = groupPosition, ChildPosition = childPosition };
            // Removing the handler before adding it keeps a reused view from firing BrandClicked
            // more than once per tap.
            convertView.Click -= BrandClicked;
            convertView.Click += BrandClicked;

            labelApplicator.ApplyStyle(label, "AZBrandItemLabel");

            return convertView;
        }

        private void BrandClicked(object sender, EventArgs e)
        {
            var label = sender as Next.Droid.Platform.Controls.TextViewWithCustomFont;
            if (label?.Tag is BrandSelectedJavaObject model)
            {
                // A null child position is reported as child 0.
                this.CallbackAction?.Invoke(model.GroupPosition, model.ChildPosition.GetValueOrDefault());
            }
        }






        /// <summary>
        /// Fills a grid of numberOfColumns columns row by row. The number of rows is Count divided
        /// by the column count, rounded up, so 7 brands over 3 columns give 3 rows and 9 cells, and
        /// the last two cells are left empty.
        /// </summary>
        private TableLayout AddToLayout(ViewGroup parent, TableLayout layoutView, int groupPosition, List<BrandLabelModel> linkList, int numberOfColumns)
        {
            int cols = numberOfColumns;
            int rows = 0;
            if (linkList.Count % cols == 0)
            {
                rows = linkList.Count / cols;
            }
            else
            {
                rows = linkList.Count / cols + 1;
            }

            // The counter runs across rows, so cell j of row i holds brand i * cols + j.
            int modelPosition = 0;

            for (int i = 0; i <= rows - 1; i++)
            {
                TableRow tableRow = new TableRow(Application.Context);
                tableRow.LayoutParameters =
                    new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1.0f);

                for (int j = 0; j <= cols - 1; j++)
                {
                    var linkView = new TextViewWithCustomFontChild(Application.Context);

                    // Cells past the last brand are still added, with no text and no handler, so
                    // their weight of 1.0 keeps the earlier columns at equal widths.
                    if (linkList.ElementAtOrDefault(modelPosition) != null)
                    {
                        linkView.Text = linkList.ElementAtOrDefault(modelPosition)?.Name;
                        linkView.SetTextSize(ComplexUnitType.Dip, 14f);
                        linkView.SetMaxLines(1);
                        linkView.Ellipsize = Android.Text.TextUtils.TruncateAt.End;
                        linkView.SetTextColor(Android.Graphics.Color.Black);

                        // The first column gets a 20 dip left inset and no right padding, and the
                        // other columns get 10 dips on each side; every cell gets 15 dips at top
                        // and bottom, converted to pixels.
                        if (j == 0)
                        {
                            linkView.SetPadding(
                                pixelDipConverter.GetPixelFromDips(20f),
                                pixelDipConverter.GetPixelFromDips(15f), 0,
                                pixelDipConverter.GetPixelFromDips(15f));
                        }
                        else
                        {
                            linkView.SetPadding(
                                pixelDipConverter.GetPixelFromDips(10f),
                                pixelDipConverter.GetPixelFromDips(15f),
                                pixelDipConverter.GetPixelFromDips(10f),
                                pixelDipConverter.GetPixelFromDips(15f));
                        }

                        // The click handler reads these values back from the sender to report
                        // which brand in which group was tapped.
                        linkView.ChildPosition = modelPosition;
                        linkView.GroupPosition = groupPosition;

                        linkView.LayoutParameters =
                            new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1.0f);

                        linkView.Clickable = true;
                        // A new handler is attached to each cell, and the table is rebuilt every
                        // time GetView runs, so handlers do not pile up on a single view.
                        linkView.Click += (sender, e) =>
                        {
                            var label = sender as TextViewWithCustomFontChild;
                            if (label != null)
                            {
                                this.CallbackAction?.Invoke(label.GroupPosition, label.ChildPosition);
                            }
                        };

                        tableRow.AddView(linkView);
                    }
                    else
                    {
                        linkView.LayoutParameters =
                            new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1.0f);
                        tableRow.AddView(linkView);
                    }

                    modelPosition++;
                }

                layoutView.AddView(tableRow);
            }

            return layoutView;
        }

        /// <summary>
        /// Rotates the arrow about its centre from startAngle to endAngle over animationDuration
        /// milliseconds, and FillAfter keeps it at the end angle once the rotation finishes.
        /// </summary>
        protected void RotateArrow(ImageView arrow, long animationDuration, int arrowIndex, float startAngle, float endAngle)
        {
            using (RotateAnimation rotate = new RotateAnimation(startAngle, endAngle, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f))
            {
                rotate.Duration = animationDuration;
                rotate.Interpolator = new LinearInterpolator();
                rotate.FillAfter = true;
                arrow.StartAnimation(rotate);
            }
        }

        /// <summary>
        /// Returns null because the views read BrandDirectories by index instead of asking for
        /// child objects.
        /// </summary>
        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return 1;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }

    /// <summary>
    /// Text view for one cell of a multi-column table; it carries the brand's group and child index
    /// for the click handler and loads a custom light font file when it is created.
    /// </summary>
    class TextViewWithCustomFontChild : Next.Droid.Platform.Controls.TextViewWithCustomFont
    {
        public int ChildPosition { get; set; }
        public int GroupPosition { get; set; }

        public TextViewWithCustomFontChild(Context context) : base(context)
        {
            base.SetCustomFont("Fonts/AzoSans-Light.otf");
        }
    }

    /// <summary>
    /// Wraps the positions in a Java object so they can be stored in a View's Tag, which only
    /// accepts Java objects.
    /// </summary>
    class BrandSelectedJavaObject : Java.Lang.Object
    {
        public int GroupPosition { get; set; }
        public int? ChildPosition { get; set; }
    }
}
