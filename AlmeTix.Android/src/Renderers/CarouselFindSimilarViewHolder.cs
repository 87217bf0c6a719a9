using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Android.Providers.SupportProviders.Interfaces;
using AlmeTix.Shared.Pdp;
using AlmeTix.Shared.FindSimilar;
using AlmeTix.Shared.Providers.SupportProviders.Interfaces;
using Microsoft.Extensions.DependencyInjection;
using Ioc = AlmeTix.Shared.Ioc;

namespace AlmeTix.Android.Renderers
{
    /// <summary>
    /// A carousel page that hosts the find-similar page for the item's FindSimilarItemContext, in
    /// a fragment of the fragment that owns the pager.
    /// </summary>
    public class CarouselFindSimilarViewHolder : RecyclerView.ViewHolder
    {
        private readonly FragmentManager _fragmentManager;
        private readonly Context _context;
        private FindSimilarCarouselViewModel _viewModel;

        public CarouselFindSimilarViewHolder(FragmentManager fragmentManager, View view, Context context) : base(view)
        {
            _fragmentManager = fragmentManager;
            _context = context;
            // Each page holds a fragment of its own, so each page's container needs its own id.
            view.Id = View.GenerateViewId();
        }

        /// <summary>
        /// The page's fragment is made on the first bind; later binds (a recycled page) only
        /// change the item it shows.
        /// </summary>
        public void BindItem(ImageCarouselItem item)
        {
            if (_viewModel == null)
            {
                _viewModel = Ioc.Default.GetRequiredService<IViewModelProvider>().CreateViewModel<FindSimilarCarouselViewModel>();
                var fragment = Ioc.Default.GetRequiredService<IFragmentProvider>().CreateFragment(_viewModel, _context);
                _fragmentManager.BeginTransaction()
                    .Replace(ItemView.Id, fragment)
                    .CommitAllowingStateLoss();
            }

            _viewModel.ItemContext = item?.FindSimilarItemContext;
        }
    }
}
