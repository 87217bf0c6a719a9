/*
 * Shows one SBCInfoPages entry as a titled page whose body is a vertical list built by
 * SBCFurtherInfoRecyclerAdapter. The page comes in through the constructor. OnCreateView sets the
 * title from it, finds the constraint layout and the list, and attaches the adapter with a linear
 * layout manager. It then pins the list's left and top edges to the parent, and OnResume pushes
 * the stored title to the toolbar.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Microsoft.Extensions.DependencyInjection;
using Next.Droid.Adapters.SofasBedsChairs;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Fragments.SofaBedChairs
{
    public class SBCFurtherInfoFragment : BaseFragment
    {
        private readonly IFontProvider _fontProvider = Ioc.Default.GetRequiredService<IFontProvider>();
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly IColorResources _colorResources = Ioc.Default.GetRequiredService<IColorResources>();
        private readonly IAppValueProvider _valueProvider = Ioc.Default.GetRequiredService<IAppValueProvider>();

        protected AndroidX.ConstraintLayout.Widget.ConstraintLayout FurtherInfoConstraintLayout;
        protected AndroidX.RecyclerView.Widget.RecyclerView FurtherInfoRecyclerView;
        protected ImageView FurtherInfoPageImageView;

        /// <summary>
        /// Set only by the constructor. It supplies both the page title and the adapter's data, so
        /// it must be non-null before OnCreateView runs.
        /// </summary>
        protected AlmeTix.Shared.Models.SBCInfoPages InfoPages;

        protected override int LayoutResource => Resource.Layout.sbc_further_info_layout;
        public override bool ShouldReattachOnRotate => true;

        public SBCFurtherInfoFragment(AlmeTix.Shared.Models.SBCInfoPages infoPages)
        {
            InfoPages = infoPages;
            HidePrimaryNavigation = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            // Title is stored here so that OnResume, which runs after the view is created, can
            // pass it to the toolbar.
            Title = InfoPages.PageTitle;

            SetViewReferencees(view);
            SetupRecycler();

            // Clone copies the constraints of the inflated layout, so only the two connections
            // below change. ApplyTo then writes the edited set back onto the layout.
            var set = new ConstraintSet();
            set.Clone(FurtherInfoConstraintLayout);
            set.Connect(FurtherInfoRecyclerView.Id, (int)ConstraintSet.Left, (int)ConstraintSet.ParentId, (int)ConstraintSet.Left);
            set.Connect(FurtherInfoRecyclerView.Id, (int)ConstraintSet.Top, (int)ConstraintSet.ParentId, (int)ConstraintSet.Top);
            set.ApplyTo(FurtherInfoConstraintLayout);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Repeated on each resume, so the toolbar shows this page's title again when the
            // fragment returns to the foreground.
            UpdateToolbar(Title);
        }

        private void SetViewReferencees(View view)
        {
            FurtherInfoConstraintLayout = view.FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.sbc_chair_further_info_layout);
            FurtherInfoRecyclerView = view.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.sbc_chair_further_info_metrics);
        }

        private void SetupRecycler()
        {
            // The adapter gets the same page data and style services as the fragment, so the list
            // rows can style themselves.
            var adapter = new SBCFurtherInfoRecyclerAdapter(InfoPages, _fontProvider, _labelStyleApplicator, _colorResources, _valueProvider);
            FurtherInfoRecyclerView.SetAdapter(adapter);
            // A LinearLayoutManager built with only a context lays rows out vertically.
            FurtherInfoRecyclerView.SetLayoutManager(new LinearLayoutManager(Activity));
        }
    }
}
