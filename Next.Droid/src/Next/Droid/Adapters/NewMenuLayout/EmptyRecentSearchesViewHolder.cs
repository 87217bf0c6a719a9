/*
 * Holds the single placeholder row shown when there is nothing to list. It finds its label and
 * styles it once at construction; the adapter sets the text later, each time the row is bound.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Microsoft.Extensions.DependencyInjection;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;

namespace Next.Droid.Adapters.NewMenuLayout
{
    public class EmptyRecentSearchesViewHolder : RecyclerView.ViewHolder
    {
        readonly IAndroidLabelStyleApplicator _androidLabelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();

        public TextView EmptyRecentSearchesTextView { get; set; }

        public EmptyRecentSearchesViewHolder(View itemView) : base(itemView)
        {
            EmptyRecentSearchesTextView = itemView.FindViewById<TextView>(Resource.Id.noRecentSearchesLabel);
            SetUpUi();
        }

        void SetUpUi()
        {
            _androidLabelStyleApplicator.ApplyStyle(EmptyRecentSearchesTextView, "NoRecentSearchesLabel");
        }
    }
}
