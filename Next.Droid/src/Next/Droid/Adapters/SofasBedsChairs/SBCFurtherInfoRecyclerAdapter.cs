using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Models;
using AlmeTix.Shared.Models.Styles;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Providers.Interfaces;
using AlmeTix.Shared.Resources;

namespace Next.Droid.Adapters.SofasBedsChairs
{
    /// <summary>
    /// One row per section of a further information page: the section's title over its text.
    /// </summary>
    public class SBCFurtherInfoRecyclerAdapter : RecyclerView.Adapter
    {
        private readonly SBCInfoPages _infoPages;
        private readonly IFontProvider _fontProvider;
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator;
        private readonly IColorResources _colorResources;

        public SBCFurtherInfoRecyclerAdapter(SBCInfoPages infoPages, IFontProvider fontProvider, IAndroidLabelStyleApplicator labelStyleApplicator,
            IColorResources colorResources, IAppValueProvider valueProvider)
        {
            _infoPages = infoPages;
            _fontProvider = fontProvider;
            _labelStyleApplicator = labelStyleApplicator;
            _colorResources = colorResources;
        }

        public override int ItemCount => _infoPages?.TAndCSections?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var row = new LinearLayout(parent.Context) { Orientation = Android.Widget.Orientation.Vertical };
            var title = new TextView(parent.Context);
            var text = new TextView(parent.Context);
            _labelStyleApplicator.ApplyStyle(title, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Medium), 16.0f, color: _colorResources.TextPrimaryColor));
            _labelStyleApplicator.ApplyStyle(text, new LabelControlStyle(_fontProvider.GetFont(ValvaVexFontWeight.Regular), 14.0f, color: _colorResources.TextPrimaryColor));
            row.AddView(title);
            row.AddView(text);
            return new SectionHolder(row, title, text);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var section = _infoPages.TAndCSections[position];
            var sectionHolder = (SectionHolder)holder;
            sectionHolder.Title.Text = section?.Title ?? string.Empty;
            sectionHolder.Text.Text = section?.Value ?? string.Empty;
        }

        private class SectionHolder : RecyclerView.ViewHolder
        {
            public TextView Title { get; }
            public TextView Text { get; }

            public SectionHolder(View itemView, TextView title, TextView text) : base(itemView)
            {
                Title = title;
                Text = text;
            }
        }
    }
}
