/*
 * View holder for the collect-in-store header row of the shopping bag. SetupViewHolder styles the
 * label, then fills a translated template that has a date placeholder {0} and a store placeholder
 * {1}. The store name and the date word are bolded with spans. When the bag item isn't a
 * MobileShoppingBagItem, the translated template is shown as it is, placeholders included.
 */
using System;

using Android.Text;
using Android.Views;
using Android.Widget;

using AndroidX.RecyclerView.Widget;

using Microsoft.Extensions.DependencyInjection;

using AlmeTix.Android.Controls;
using AlmeTix.Android.Providers.SupportProviders;
using AlmeTix.Shared;
using AlmeTix.Shared.Enumerations;
using AlmeTix.Shared.Providers;
using AlmeTix.Shared.Services.Order;
using AlmeTix.Shared.ShoppingBag;

namespace Next.Droid.Adapters.CollectInStore
{
    public class CollectInStoreHeaderViewHolder : RecyclerView.ViewHolder
    {
        private readonly IAndroidLabelStyleApplicator _labelStyleApplicator = Ioc.Default.GetRequiredService<IAndroidLabelStyleApplicator>();
        private readonly ITranslationProvider _translationProvider = Ioc.Default.GetRequiredService<ITranslationProvider>();

        private readonly TextView _textView;
        private readonly View _spacer;

        public CollectInStoreHeaderViewHolder(View itemView) : base(itemView)
        {
            _textView = itemView.FindViewById<TextView>(Resource.Id.collectinstore_title_text);
            _spacer = itemView.FindViewById<View>(Resource.Id.collectinstore_title_spacer);
        }

        public void SetupViewHolder(BagCellItem bagCellItem)
        {
            _labelStyleApplicator.ApplyStyle(_textView, "BagCollectInStoreHeader");

            var titleTemplate = _translationProvider.Translate("Collect in store {0} from {1}");
            var spannable = new SpannableStringBuilder(titleTemplate);
            if (bagCellItem.BagItemViewModel?.BagItem is MobileShoppingBagItem item)
            {
                var storeName = item.CistStoreName ?? string.Empty;
                // Both indices come from the unedited template. The store ({1}) is substituted
                // first: with "Collect in store {0} from {1}", {0} is at 17 and {1} at 26, so
                // editing at 26 leaves index 17 still correct.
                int storeNameIndex = titleTemplate.IndexOf("{1}", StringComparison.InvariantCulture);
                // Replaces the three characters of "{1}". A null store name becomes empty, which
                // removes the placeholder and gives a zero-length bold span.
                spannable.Replace(storeNameIndex, storeNameIndex + 3, storeName);
                spannable.SetSpan(new TypefaceSpanWithCustomFont(ValvaVexFontWeight.Bold), storeNameIndex, storeNameIndex + storeName.Length, SpanTypes.ExclusiveExclusive);

                var dateToFormat = item.CistDate;
                var dateIndex = titleTemplate.IndexOf("{0}", StringComparison.InvariantCulture);
                // With no date the placeholder is deleted and its surrounding spaces stay, giving
                // "Collect in store  from X".
                if (!dateToFormat.HasValue)
                {
                    spannable.Delete(dateIndex, dateIndex + 3);
                }
                else
                {

                    // Any date on the same calendar day as now reads "Today". Every other date,
                    // past or future, reads "Tomorrow".
                    var now = DateTimeOffset.Now;
                    var dateString = now.Date == dateToFormat.Value.Date
                        ? _translationProvider.Translate("Today")
                        : _translationProvider.Translate("Tomorrow");

                    spannable.Replace(dateIndex, dateIndex + 3, dateString);
                    spannable.SetSpan(new TypefaceSpanWithCustomFont(ValvaVexFontWeight.Bold), dateIndex, dateIndex + dateString.Length, SpanTypes.ExclusiveExclusive);
                }
            }

            _textView.TextFormatted = spannable;
        }
    }
}
