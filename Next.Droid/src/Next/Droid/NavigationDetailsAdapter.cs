/*
 * Builds the rows of an expandable navigation list from the view model's secondary navigation
 * items, one group per item, choosing a layout by each item's runtime type. Link groups show a
 * header with a rotating caret. With one column they expand to one row per link; with several
 * columns they expand to a single child holding a table of all links, whose cells raise
 * NavigationDetailsColumnsChildClicked with their group and child positions. Image links are
 * loaded with Glide with this adapter as the request listener, so a finished load attaches an
 * accessibility map from the view model's storefront content to that image. The adapter is also
 * the image's touch listener and forwards taps to StorefrontListener. The header animation relies
 * on HeaderClickPositionString holding the clicked header's text before the list redraws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Load.Engine;
using Bumptech.Glide.Request;
using Bumptech.Glide.Request.Target;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.Common;
using Next.Droid.Platform.Controls;
using TelmeZo.Extensions;
using TelmeZo.Models;
using TelmeZo.ViewModels;
using AlmeTix.Android.Controls;
using AlmeTix.Android.Extensions;
using AlmeTix.Android.Providers;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using ResizableImageView = Next.Droid.Platform.Controls.ResizableImageView;

namespace Next.Droid
{
    using Rect = System.Drawing.Rectangle;
    using Point = System.Drawing.Point;

    public class NavigationDetailsAdapter : BaseExpandableListAdapter, View.IOnTouchListener, IRequestListener
    {
        /// <summary>
        /// These services are resolved from the default container while the adapter is constructed,
        /// so they must be registered before any adapter is created.
        /// </summary>
        readonly IAnalyticsService _analytics = Ioc.Default.GetRequiredService<IAnalyticsService>();
        readonly IAndroidLabelStyleApplicator _styleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        readonly IClientSession _clientSession = Ioc.Default.GetRequiredService<IClientSession>();
        readonly IPixelDipConverterProvider _pixelDipConverter = Ioc.Default.GetRequiredService<IPixelDipConverterProvider>();
        readonly ITypefaceProvider _typefaceProvider = Ioc.Default.GetRequiredService<ITypefaceProvider>();

        LayoutInflater inflator;
        Context context;
        View currentView;
        readonly NavigationDetailsViewModel _viewModel;
        /// <summary>
        /// Shared between GetCollectionImageLinkView, which sets it on each bind, and
        /// OnResourceReady, which attaches the accessibility map to whatever image it refers to at
        /// that moment.
        /// </summary>
        ImageView _missionLinksImageView;
        /// <summary>
        /// Replaced each time a storefront image finishes loading; the previous token is disposed
        /// before a new one is made.
        /// </summary>
        public MappedAccessibilityDelegateExtensions.MappedAccessibilityDelegateToken AccessibilityToken { get; private set; }

        /// <summary>
        /// Scratch buffer that is filled and cleared within a single GetView call when plain
        /// category links are shown in columns.
        /// </summary>
        List<SecondaryNavigationCategoryLink> secondaryNavigationGroupList;

        public List<SecondaryNavigationItem> SecondaryNavigationItems { get; set; }
        public int NumberOfColumns { get; set; }
        public bool SetLandscapeLayout { get; set; }
        /// <summary>
        /// A null item list yields zero groups instead of an exception.
        /// </summary>
        public override int GroupCount => SecondaryNavigationItems?.Count ?? 0;
        public override bool HasStableIds => false;
        /// <summary>
        /// Text of the header whose expand state just changed. GetView compares it with each link
        /// group's text to pick the caret that animates, then resets it to empty so the animation
        /// plays only once.
        /// </summary>
        public string HeaderClickPositionString { get; set; }

        public NavigationDetailsAdapter(Context context, NavigationDetailsViewModel viewModel, int numberOfColumns, bool useLandscape)
        {
            this.context = context;
            _viewModel = viewModel;
            SecondaryNavigationItems = viewModel.SecondaryNavigationItems;
            inflator = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            SetLandscapeLayout = useLandscape;
            NumberOfColumns = numberOfColumns;
            secondaryNavigationGroupList = new List<SecondaryNavigationCategoryLink>();
        }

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

        /// <summary>
        /// With more than one column every group reports exactly one child, because that child is a
        /// table of all the links. With one column a link group has Links.Count / 1 children, and
        /// any other item has none. NumberOfColumns must be at least 1, since a link group divides
        /// by it.
        /// </summary>
        public override int GetChildrenCount(int groupPosition)
        {
            var secondaryNavigationCategoryLinkGroup = SecondaryNavigationItems[groupPosition] as SecondaryNavigationCategoryLinkGroup;

            if (NumberOfColumns > 1)
                return 1;

            if (secondaryNavigationCategoryLinkGroup == null)
                return 0;

            return secondaryNavigationCategoryLinkGroup.Links.Count / NumberOfColumns;
        }

        /// <summary>
        /// Children pass their child position and no expand state, and GetView treats a non-null
        /// child position as a child row.
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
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

        /// <summary>
        /// Headers pass their expand state and a null child position.
        /// </summary>
        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            return GetView(groupPosition, isExpanded, null, null, convertView, parent);
        }

        /// <summary>
        /// Shared builder for headers and children. The type checks run in this order and the first
        /// matching item type wins. An item matching none of them gets an empty placeholder view.
        /// </summary>
        View GetView(int groupPosition, bool? isExpanded, int? childPosition, bool? isLastChild, View convertView, ViewGroup parent)
        {
            currentView = convertView;
            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationCollectionTextLink secondaryNavigationCollectionTextLink)
            {
                return GetCollectionTextLinkView(secondaryNavigationCollectionTextLink, parent, convertView);
            }

            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationCollectionImageLink secondaryNavigationCollectionImageLink)
            {
                return GetCollectionImageLinkView(secondaryNavigationCollectionImageLink.Text, secondaryNavigationCollectionImageLink.ImageUrl, parent, convertView);
            }

            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationCollectionMissionBlockLink secondaryNavigationCollectionMissionBlockLink)
            {
                return GetCollectionMissionBlockLinkView(
                    secondaryNavigationCollectionMissionBlockLink.MissionBlocks,
                    parent,
                    convertView);
            }

            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationCategoryLinkGroup secondaryNavigationCategoryLinkGroup)
            {
                // A null child position becomes -1, so this branch runs only for child rows.
                if ((childPosition ?? -1) > -1)
                {
                    if (NumberOfColumns == 1)
                        return GetLinkView(secondaryNavigationCategoryLinkGroup.Links[childPosition.Value].Text, parent, convertView);

                    // In column mode the single child row holds every link of the group, laid out
                    // by AddToLayout.
                    var tabLayout = (RelativeLayout) inflator.Inflate(Resource.Layout.SecondaryNavigationCategoryLinkGroupContainer, parent, false);
                    var tableLayout = tabLayout.FindViewById<TableLayout>(Resource.Id.TableLayout);
                    AddToLayout(parent, tableLayout, groupPosition, secondaryNavigationCategoryLinkGroup.Links, NumberOfColumns);
                    return tabLayout;
                }

                var headerView = GetHeaderView(secondaryNavigationCategoryLinkGroup.Text, parent, convertView);
                var indicationView = headerView.FindViewById<ImageView>(Resource.Id.imgIndicator);
                indicationView.SetImageResource(Resource.Drawable.Caret);

                // Only the header that was just clicked animates, over 200 ms: from 0 to 180
                // degrees when it opened, and from 180 to 0 when it closed.
                if (secondaryNavigationCategoryLinkGroup.Text == HeaderClickPositionString)
                {
                    if (isExpanded == true)
                    {
                        RotateArrow(indicationView, 200, 0, 0, 180);
                        indicationView.ContentDescription = "Is Expanded";
                    }
                    else
                    {
                        RotateArrow(indicationView, 200, 0, 180, 0);
                        indicationView.ContentDescription = "Is Collapsed";
                    }
                    // Cleared so that later rebinds of the same header draw the caret at rest
                    // instead of replaying the animation.
                    HeaderClickPositionString = string.Empty;
                    return headerView;
                }

                // Other headers snap to their final angle with a zero-length rotation: 180 degrees
                // when expanded and 0 when collapsed.
                if (isExpanded == true)
                {
                    RotateArrow(indicationView, 0, 0, 180, 180);
                    indicationView.ContentDescription = "Is Expanded";
                    return headerView;
                }

                RotateArrow(indicationView, 0, 0, 0, 0);
                indicationView.ContentDescription = "Is Collapsed";

                return headerView;
            }

            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationIndependentCategoryLink secondaryNavigationIndependentCategoryLink)
            {
                return GetIndependentLinkView(secondaryNavigationIndependentCategoryLink.Text, parent, convertView);
            }

            if (SecondaryNavigationItems[groupPosition] is SecondaryNavigationCategoryLink secondaryNavigationCategoryLink)
            {
                if (NumberOfColumns == 1)
                    return GetLinkView(secondaryNavigationCategoryLink.Text, parent, convertView);

                // In column mode all plain category links are drawn together in the first group's
                // view. Later groups of this type return an empty view, so the table is not
                // repeated.
                if (groupPosition == 0)
                {
                    for (var index = 0; index < SecondaryNavigationItems.Count; index++)
                    {
                        // Items whose type is not SecondaryNavigationCategoryLink are added as
                        // null, and AddToLayout turns those into blank cells. Each cell's child
                        // position therefore equals its index in SecondaryNavigationItems, with
                        // group position 0. For example, with items A, B and C in two columns,
                        // tapping C reports group 0 and child 2.
                        secondaryNavigationGroupList.Add(SecondaryNavigationItems[index] as SecondaryNavigationCategoryLink);
                    }

                    var tabLayout = (RelativeLayout) inflator.Inflate(Resource.Layout.SecondaryNavigationCategoryLinkGroupContainer, parent, false);
                    var tableLayout = tabLayout.FindViewById<TableLayout>(Resource.Id.TableLayout);
                    AddToLayout(parent, tableLayout, groupPosition, secondaryNavigationGroupList, NumberOfColumns);
                    // Cleared so the next bind starts from an empty buffer instead of appending a
                    // second copy of every item.
                    secondaryNavigationGroupList.Clear();
                    return tabLayout;
                }
                return new View(Application.Context);
            }

            return new View(Application.Context);
        }

        public string GetGroupString(int index)
        {
            return SecondaryNavigationItems[index].Text;
        }

        View GetHeaderView(string headerText, ViewGroup parent, View convertView)
        {
            // A recycled view is reused only when its tag reads "header"; any other view,
            // including one with a null tag, is replaced by a freshly inflated header layout.
            if (convertView == null || convertView?.Tag?.ToString() != "header")
            {
                convertView = inflator.Inflate(Resource.Layout.NavigationDetailsHeader, parent, false);
            }

            var textView = convertView.FindViewById<TextViewWithCustomFont>(Resource.Id.lblListHeader);
            textView.Text = headerText;
            _styleApplicator.ApplyStyle(textView, "DepartmentTitleStyle");
            return convertView;
        }

        View GetIndependentLinkView(string linkText, ViewGroup parent, View convertView)
        {
            // Always inflates a new view and ignores convertView.
            convertView = inflator.Inflate(Resource.Layout.NavigationDetailsIndependentLink, parent, false);
            var textView = convertView.FindViewById<TextView>(Resource.Id.lblIndependentLink);
            _styleApplicator.ApplyStyle(textView, "DepartmentTitleStyle");
            textView.Text = linkText;
            var image = convertView.FindViewById<ImageView>(Resource.Id.imgIndicator);
            image.SetImageResource(Resource.Drawable.ArrowForward);

            // For right-to-left languages the forward arrow is mirrored around its vertical axis.
            if (_clientSession.Country?.SelectedLanguage?.IsRightToLeft == true)
                image.RotationY = 180;

            return convertView;
        }

        View GetLinkView(string linkText, ViewGroup parent, View convertView)
        {
            // A recycled view is reused only when its tag reads "link".
            if (convertView == null || convertView.Tag.ToString() != "link")
            {
                convertView = inflator.Inflate(Resource.Layout.NavigationDetailsRow, parent, false);
            }

            // The whole row is cast, so the row layout's root must itself be a
            // TextViewWithCustomFont.
            var navigationDetailsTextView = (TextViewWithCustomFont) convertView;
            navigationDetailsTextView.Text = linkText;
            navigationDetailsTextView.SetMaxLines(1);
            navigationDetailsTextView.Ellipsize = TextUtils.TruncateAt.End;

            return convertView;
        }

       /// <summary>
       /// Fills the table with numberOfColumns cells per row and adds enough rows for every link.
       /// The last row is padded with blank cells so the columns stay aligned. For example, 7 links
       /// in 3 columns gives 7 % 3 = 1, so 7 / 3 + 1 = 3 rows and 9 cells, and the last two cells
       /// are blank.
       /// </summary>
       TableLayout AddToLayout(ViewGroup parent, TableLayout layoutView, int groupPosition, List<SecondaryNavigationCategoryLink> linkList, int numberOfColumns)
       {
            var numberPerRow = numberOfColumns;
            var numberOfRows = 0;

            if (linkList.Count % numberPerRow == 0)
            {
                numberOfRows = linkList.Count / numberPerRow;
            }
            else
            {
                numberOfRows = (linkList.Count / numberPerRow) + 1;
            }

            int listItemPosition = 0;

            for (var row = 0; row <= numberOfRows - 1; row++)
            {
                var tableRow = new TableRow(Application.Context);
                tableRow.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1f);

                for (var column = 0; column <= (numberPerRow - 1); column++)
                {

                    try
                    {
                        var child = new TextViewWithCustomFontChild(Application.Context);
                        _styleApplicator.ApplyStyle(child, "TertiaryNavigationLabel");

                        // ElementAtOrDefault returns null past the end of the list and for a null
                        // entry. Either case gets a blank, unclickable cell with the same layout
                        // weight as the others.
                        if (linkList.ElementAtOrDefault(listItemPosition) != null)
                        {
                            child.Text = linkList[listItemPosition]?.Text;
                            child.TextAlignment = TextAlignment.ViewStart;
                            child.SetTextSize(ComplexUnitType.Dip, 14);
                            child.SetMaxLines(1);
                            child.Ellipsize = TextUtils.TruncateAt.End;
                            child.SetTextColor(Color.Black);

                            // The first column gets 20 dp of side padding and the other columns 10
                            // dp; every cell gets 15 dp at top and bottom.
                            if (column == 0)
                            {
                                ((TextView)child).SetPadding(_pixelDipConverter.GetPixelFromDips(20f), _pixelDipConverter.GetPixelFromDips(15f),
                                    _pixelDipConverter.GetPixelFromDips(20f), _pixelDipConverter.GetPixelFromDips(15f));
                            }
                            else
                            {
                                ((TextView)child).SetPadding(_pixelDipConverter.GetPixelFromDips(10f), _pixelDipConverter.GetPixelFromDips(15f),
                                    _pixelDipConverter.GetPixelFromDips(10f), _pixelDipConverter.GetPixelFromDips(15f));
                            }

                            // ChildClicked reads these positions back. listItemPosition runs
                            // across rows, so with 3 columns the cell in row 1, column 0 has child
                            // position 3.
                            child.ChildPosition = listItemPosition;
                            child.GroupPosition = groupPosition;
                            child.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1f);
                            child.Clickable = true;
                            child.Click += ChildClicked;
                            tableRow.AddView(child);
                        }
                        else
                        {
                            child.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent, 1f);
                            tableRow.AddView(child);
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {

                    }


                    // Advances for blank cells too, so the index always equals row times columns
                    // plus column.
                    listItemPosition = listItemPosition + 1;
                }
                layoutView.AddView(tableRow);
            }


            return layoutView;
        }

        View GetCollectionTextLinkView(SecondaryNavigationCollectionTextLink link, ViewGroup parent, View convertView)
        {
            // The icon is set on every bind, so a recycled view tagged
            // "collection-text-link" shows the icon of the link it is now bound to.
            if (convertView == null || convertView.Tag.ToString() != "collection-text-link")
            {
                convertView = inflator.Inflate(Resource.Layout.NavigationDetailsCollection, parent, false);
            }
            if (convertView != null)
            {
                var imageView = convertView.FindViewById<ImageView>(Resource.Id.icon);
                // New-in wins over storefront when both flags are set, and with neither flag the
                // icon falls back to the Activity drawable.
                if (link.IsNewIn)
                {
                    imageView?.SetImageResource(Resource.Drawable.new_in);
                }
                else if (link.IsStorefront)
                {
                    imageView?.SetImageResource(Resource.Drawable.ic_store);
                }
                else
                {
                    imageView?.SetImageResource(Resource.Drawable.Activity);
                }
            }

            var textView = convertView.FindViewById<TextView>(Resource.Id.lblListHeader);
            if (textView != null)
            {
                // The link text is title-cased and drawn in the medium typeface.
                textView.Text = link.Text.ToTitleCase();
                textView.SetTypeface(_typefaceProvider.MediumTypeface(), TypefaceStyle.Normal);
            }

            return convertView;
        }

        View GetCollectionImageLinkView(string linkText, string imageUrl, ViewGroup parent, View convertView)
        {
            // The image is loaded on every bind, and _missionLinksImageView always points to
            // the most recently bound image.
            if (convertView == null || convertView.Tag?.ToString() != "collection-image-link" || convertView.Tag == null)
            {
                // The touch listener and landscape sizing are applied only when a view is inflated
                // here. A recycled image view keeps what its first bind set.
                convertView = inflator.Inflate(Resource.Layout.NavigationDetailsCollectionImageLink, parent, false);
                _missionLinksImageView = convertView.FindViewById<ResizableImageView>(Resource.Id.collectionImage);
                _missionLinksImageView.SetOnTouchListener(this);
                if (SetLandscapeLayout)
                {
                    //less space or larger screens needs smaller image
                    var layout = convertView.FindViewById<RelativeLayout>(Resource.Id.rl_container);
                    if (layout != null)
                    {
                        var height = ViewGroup.LayoutParams.WrapContent;
                        // In landscape the container takes half of the list's width; for example,
                        // a 1080 px wide list gives a 540 px container.
                        var layoutParams = new RelativeLayout.LayoutParams(parent.Width / 2, height);
                        layout.LayoutParameters = layoutParams;
                        var image = convertView.FindViewById<ImageView>(Resource.Id.imgForward);
                        image.SetImageResource(Resource.Drawable.ArrowForward);
                        image.Clickable = false;
                    }
                }
            }

            _missionLinksImageView = convertView.FindViewById<ResizableImageView>(Resource.Id.collectionImage);
            // The image loads through Glide with the current activity as its owner. Because this
            // adapter is the listener, OnResourceReady runs after each image arrives.
            Glide.With(Xamarin.Essentials.Platform.CurrentActivity)
                .Load(imageUrl)
                .AddListener(this)
                .Into(_missionLinksImageView);

            return convertView;
        }

        View GetCollectionMissionBlockLinkView(IReadOnlyList<MissionBlock> missionBlocks, ViewGroup parent, View convertView)
        {
            // Always inflates a new view with its own nested adapter and ignores convertView.
            convertView = inflator.Inflate(Resource.Layout.NavigationDetailsCollectionProductMpblock, parent, false);
            var recyclerView = convertView.FindViewById<RecyclerView>(Resource.Id.list);
            // Nested scrolling is turned off so that the outer list handles scrolling.
            recyclerView.NestedScrollingEnabled = false;
            recyclerView.HasFixedSize = true;

            var adapter = new MissionBlocksAdapter(missionBlocks, _viewModel.Department?.Name);
            recyclerView.SetAdapter(adapter);
            recyclerView.AddItemDecoration(new MarginItemDecoration(30, 30, 25, 25));

            // The grid uses three columns in landscape and two otherwise.
            if (SetLandscapeLayout)
            {
                recyclerView.SetLayoutManager(new GridLayoutManager(context, 3));
            }
            else
                recyclerView.SetLayoutManager(new GridLayoutManager(context, 2));

            return convertView;
        }

        /// <summary>
        /// Rotates the arrow about its centre. FillAfter keeps the end angle once the animation
        /// finishes, and a zero duration jumps straight to that angle, which is how carets at rest
        /// are drawn.
        /// </summary>
        protected void RotateArrow(ImageView arrow, long animationDuration, int arrowIndex, float startAngle, float endAngle)
        {
            using (var animation = new RotateAnimation(startAngle, endAngle, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f))
            {
                animation.Duration = animationDuration;
                animation.Interpolator = new LinearInterpolator();
                animation.FillAfter = true;
                arrow.StartAnimation(animation);
            }
        }

        /// <summary>
        /// Raised with a two-element list: element 0 is the group position and element 1 is the
        /// child position of the tapped cell.
        /// </summary>
        public event EventHandler<List<int>> NavigationDetailsColumnsChildClicked;
        private void ChildClicked(object sender, EventArgs e)
        {
            var textViewWithCustomFontChild = sender as TextViewWithCustomFontChild;
            var listClickPosition = new List<int>();
            listClickPosition.Add(textViewWithCustomFontChild.GroupPosition);
            listClickPosition.Add(textViewWithCustomFontChild.ChildPosition);
            NavigationDetailsColumnsChildClicked.Invoke(sender, listClickPosition);
        }

        /// <summary>
        /// Returning true for Down is what makes Android deliver the matching Up to this listener.
        /// On Up, the tap point is taken in the image's own coordinates and the frame is the
        /// image's position within its parent plus its size; both go to StorefrontListener. All
        /// other actions return false.
        /// </summary>
        public bool OnTouch(View view, MotionEvent motionEvent)
        {
            var handled = false;
            var y = (int)motionEvent.GetY();
            var x = (int)motionEvent.GetX();

            if (motionEvent.Action == MotionEventActions.Down)
            {
                handled = true;
            }
            else if (motionEvent.Action == MotionEventActions.Up)
            {
                handled = true;

                Point destinationPoint = new Point(x, y);
                Rect imageFrame = new Rect((int)view.GetX(), (int)view.GetY(), view.Width, view.Height);
                
                StorefrontListener.StorefrontTapped(destinationPoint, imageFrame);
            }

            return handled;
        }
        /// <summary>
        /// Receives taps on the storefront image, so it needs to be assigned before that image can
        /// be tapped.
        /// </summary>
        public IStorefrontListener StorefrontListener { get; set; }

        /// <summary>
        /// Returning false leaves the failure to Glide's default handling.
        /// </summary>
        bool IRequestListener.OnLoadFailed(GlideException p0, Java.Lang.Object p1, ITarget p2, bool p3)
        {
            return false;
        }

        /// <summary>
        /// Runs after each successful image load. The previous accessibility mapping is disposed,
        /// and a new one is attached only when the first ImageSizes entry parses as an integer, for
        /// example "1080" gives 1080. An empty list or a non-numeric entry leaves no new mapping.
        /// Returning false lets Glide still place the image into its target.
        /// </summary>
        bool IRequestListener.OnResourceReady(Java.Lang.Object p0, Java.Lang.Object p1, ITarget p2, Bumptech.Glide.Load.DataSource p3, bool p4)
        {
            var storeContent = _viewModel.StorefrontContent;

            if (storeContent != null)
            {
                AccessibilityToken?.Dispose();

                if (int.TryParse(storeContent.ImageSizes.FirstOrDefault(), out var imageSize))
                {
                    AccessibilityToken = _missionLinksImageView
                        .SetMappedAccessibilityDelegate(storeContent.Map, imageSize, _viewModel.StorefrontMapTapped);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Table cell that carries the group and child positions ChildClicked reports.
    /// </summary>
    class TextViewWithCustomFontChild : TextViewWithCustomFont
    {
        public int ChildPosition { get; set; }

        public int GroupPosition { get; set; }

        public TextViewWithCustomFontChild(Context context)
                : base(context)
        {
        }
    }
}
