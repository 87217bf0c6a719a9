/*
 * Chooses which Xamarin.Forms view each product-list item is drawn with, based on the item's
 * runtime type and, for default items, on its flags. The constructor builds every template once,
 * and each template creates its view only when a cell needs one.
 * OnSelectTemplateForHeightCalculation makes the same choice without a container, so measuring and
 * rendering agree.
 */
using System.Linq;
using AlmeTix.Shared.Plp;
using AlmeTix.Shared.Plp.Item;
using Xamarin.Forms;

namespace NorvaVio.Shared.Plp {

    public class PlpDataTemplateSelector : DataTemplateSelector, IPlpDataTemplateSelector {

        public DataTemplate LoadingTwoPaneTemplate { get; }

        public DataTemplate LoadingThreePaneTemplate { get; }

        public DataTemplate LoadingPlpColorChipsItemTemplate { get; }

        public DataTemplate DefaultTemplate { get; }

        public DataTemplate NoDiscountTemplate { get; }

        public DataTemplate SetTemplate { get; }

        public DataTemplate SaleClearanceTemplate { get; }

        public DataTemplate SaleEventTemplate { get; }

        public DataTemplate GoogleAdDataTemplate { get; }

        public DataTemplate SeoPillTemplate { get; }

        public DataTemplate PlpColorChipsItemTemplate { get; }

        /// <summary>
        /// Each template is built once here, so every item of the same kind gets the same template
        /// instance.
        /// </summary>
        public PlpDataTemplateSelector() {

            LoadingTwoPaneTemplate = new DataTemplate(() => new PlpLoadingTwoPaneItemView());
            LoadingThreePaneTemplate = new DataTemplate(() => new PlpLoadingThreePaneItemView());
            LoadingPlpColorChipsItemTemplate = new DataTemplate(() => new LoadingPlpColorChipsItemView());
            DefaultTemplate = new DataTemplate(() => new PlpDefaultItemView());
            NoDiscountTemplate = new DataTemplate(() => new PlpNoDiscountItemView());
            SetTemplate = new DataTemplate(() => new PlpSetItemView());
            SaleClearanceTemplate = new DataTemplate(() => new PlpSaleClearanceItemView());
            SaleEventTemplate = new DataTemplate(() => new PlpSaleEventItemView());
            GoogleAdDataTemplate = new DataTemplate(() => new GoogleAdPlpItemView());
            SeoPillTemplate = new DataTemplate(() => new PlpSeoPillItemView());
            PlpColorChipsItemTemplate = new DataTemplate(() => new PlpColorChipsItemView());

        }

        /// <summary>
        /// The null container is safe because OnSelectTemplate never reads it, so the result
        /// matches what the list renders.
        /// </summary>
        public DataTemplate OnSelectTemplateForHeightCalculation(BasePlpItem plpItem) {
            return OnSelectTemplate(plpItem, null);
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container) {
            // Cases are tested top to bottom and the first match wins, so an item matching several
            // cases gets the earliest one.
            switch (item) {
                case LoadingSaleEventPlpItem _:
                    return LoadingThreePaneTemplate;
                case LoadingPlpColorChipsItem _:
                    return LoadingPlpColorChipsItemTemplate;
                case LoadingPlpItem _:
                    return LoadingTwoPaneTemplate;
                case SaleEventPlpItem _:
                    return SaleEventTemplate;
                case SeoPillPlpItem _:
                    return SeoPillTemplate;
                case DefaultPlpItem defaultPlpItem: {
                    // Precedence is set, then UK sale clearance, then color chips, then discount.
                    // For example, a plain item with one discounted color out of three gets
                    // DefaultTemplate. If Colors is empty, Any returns false and
                    // NoDiscountTemplate is used.
                    return defaultPlpItem.IsItemSet
                        ? SetTemplate
                        : defaultPlpItem.IsUkSaleClearance
                            ? SaleClearanceTemplate
                            : defaultPlpItem.ShouldShowColorChips
                                ? PlpColorChipsItemTemplate
                                : defaultPlpItem.Colors.Any(
                                    x => x.IsDiscountedItem)
                                        ? DefaultTemplate
                                        : NoDiscountTemplate;
                }
                case GoogleAdPlpItem _:
                    return GoogleAdDataTemplate;
                // Any unmatched item, including null, gets the two-pane loading template instead
                // of null.
                default:
                    return LoadingTwoPaneTemplate;
            }
        }

    }

}
