using System.ComponentModel;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using TelmeZo.DataContext;
using TelmeZo.Models.SBChairs;
using TelmeZo.Services.Interfaces;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    /// <summary>
    /// Grid of the swatches in one swatch group; tapping a swatch that is not selected loads the
    /// product in that fabric, one load at a time as the options list does.
    /// </summary>
    public class SBCFabricViewAdapter : RecyclerView.Adapter, View.IOnClickListener
    {
        private readonly IColorResources _colorResources;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        private readonly IAndroidButtonStyleApplicator _buttonStyleApplicator;
        private readonly IFontProvider _fontProvider;
        private readonly ITranslationProvider _translationProvider;

        public SwatchGroup TargetSwatchGroup { get; set; }

        public SBCFabricViewAdapter(IColorResources colorResources, IAndroidLabelStyleApplicator labelStyleApplicator,
            IAndroidButtonStyleApplicator buttonStyleApplicator, IFontProvider fontProvider, ITranslationProvider translationProvider)
        {
            _colorResources = colorResources;
            _labelStyleApplicator = labelStyleApplicator;
            _buttonStyleApplicator = buttonStyleApplicator;
            _fontProvider = fontProvider;
            _translationProvider = translationProvider;
        }

        public override int ItemCount => TargetSwatchGroup?.Swatches?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.sbc_fabric_swatch_cell, parent, false);
            var holder = new SBCFabricSwatchViewHolder(view, _colorResources, _labelStyleApplicator, _buttonStyleApplicator, _fontProvider, _translationProvider);
            view.SetOnClickListener(this);
            holder.ApplyStyling();
            return holder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var swatchHolder = (SBCFabricSwatchViewHolder)holder;
            swatchHolder.ReleaseImage();
            swatchHolder.UpdateUI(TargetSwatchGroup.Swatches.ElementAtOrDefault(position));
        }

        public void OnClick(View v)
        {
            var viewHolder = (SBCFabricSwatchViewHolder)v.Tag;
            var swatch = TargetSwatchGroup?.Swatches?.ElementAtOrDefault(viewHolder.AdapterPosition);
            var context = SBCDataContext.Current;

            if (swatch is null || viewHolder.IsSelected || context.OptionIsLoading)
            {
                return;
            }

            context.OptionIsLoading = true;
            context.PropertyChanged += OptionsPageUpdated;
            context.UpdateContentWithURL(swatch.Url);

            void OptionsPageUpdated(object s, PropertyChangedEventArgs e)
            {
                context.PropertyChanged -= OptionsPageUpdated;
                context.OptionIsLoading = false;
                context.TrackSelectedOption();
            }
        }
    }
}
