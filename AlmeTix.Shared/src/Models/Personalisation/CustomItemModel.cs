/*
 * Custom item model that can be filled by parsing script text. Each value comes from the first
 * line containing a keyword, read after its first '=' by ResolveValue, and a summary block becomes
 * a list of name/value fields.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace AlmeTix.Shared.Models.PersonalisedItems
{
    public class CustomItemModel
    {
        public string ItemType { get; set; }
        public string ItemId { get; set; }
        public int Qty;
        public string Option { get; set; }
        public string Chain { get; set; }
        public List<CustomItemField> Summary { get; set; }
        public bool ItemAddedIntoShoppingBag { get; set; }
        public string PrintJobRef { get; set; }
        public decimal Price { get; set; }
        public decimal OriginalPrice { get; set; }
        public bool IsMarkdownItem => OriginalPrice > Price;

        public string ImageUrl { get; set; }

        /// <summary>Add-ons bought with the item; empty when there are none.</summary>
        public List<CustomItemAddOn> CustomItemAddons { get; set; } = new List<CustomItemAddOn>();

        public CustomItemModel()
        {
        }

        public CustomItemModel(string javaScriptDataString)
        {
            Option = "01";
            Chain = "Q";

            // Splits only on '\n'; a trailing '\r' survives here, but ResolveValue's Trim removes
            // it.
            var splitJavaScripArray = new List<string>(javaScriptDataString.Split('\n'));

            // Keeps only the value after "=", not the whole matching line.
            PrintJobRef = ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("ref =")));
            // Matching is a substring test, so the first line containing "sku" anywhere wins, and
            // "ref =" needs the space.
            ItemId = ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("sku")));

            Qty = 1;
            // A missing or unparsable line makes TryParse fail and set Qty to 0, so it is reset to
            // 1; e.g. "quantity = 3;" gives 3.
            if (!int.TryParse(ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("quantity"))), out Qty))
                Qty = 1;
            // Invariant culture with NumberStyles.Number, so "unit = 1,250.50;" gives 1250.50; a
            // failed parse leaves Price at 0.
            decimal.TryParse(ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("unit"))), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal parsedPrice);
            Price = parsedPrice;

            ItemType = ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("product_type")));

            ImageUrl = ResolveValue(splitJavaScripArray.FirstOrDefault(s => s.Contains("thumbnail_url")));

            // The block runs from the first line containing "summary" to the next line containing
            // ");". Without both, Summary stays null.
            var summaryStartIndex = splitJavaScripArray.FindIndex(s => s.Contains("summary"));
            if (summaryStartIndex > -1)
            {
                var summaryEndIndex = splitJavaScripArray.FindIndex(s => s.Contains(");") && splitJavaScripArray.IndexOf(s) > summaryStartIndex);

                if (summaryEndIndex > -1)
                {
                    var summaryArray = splitJavaScripArray.GetRange(summaryStartIndex, summaryEndIndex - summaryStartIndex);
                    if(summaryArray != null) 
                    {
                        CustomItemField field = null;
                        Summary = new List<CustomItemField>();
                        // A "name" line opens a field, a "value" line fills the open one, and a
                        // "}" line drops it. The tests run in that order, so a line with both
                        // words counts as a name.
                        foreach (var lineItem in summaryArray)
                        {
                            if (lineItem.Contains("name"))
                            {
                                field = new CustomItemField();
                                field.Field = ResolveValue(lineItem);
                            }
                            else if (lineItem.Contains("value") && field != null)
                            {
                                field.Value = ResolveValue(lineItem);
                            }
                            else if (lineItem.Contains("}"))
                            {
                                field = null;
                            }

                            // A field is added once both parts are non-empty, then closed. A stray
                            // value line with no open field adds nothing.
                            if(!string.IsNullOrEmpty(field?.Value)) 
                            {
                                if(!string.IsNullOrEmpty(field?.Field)) 
                                {
                                    Summary.Add(field); 
                                    field = null;
                                }
                            }
                        }
                    }
                }
            }
        }

        private string ResolveValue(string rawValueString)
        {
            // Takes the text after the first "=", so a value may itself contain "=".
            // Returns null for a null line or one without "=".
            var value = rawValueString?.Split(new[] { '=' }, 2).ElementAtOrDefault(1);

            // Removes every ';' and '"' anywhere in the value, not just at the ends, then trims: '
            // ref = "AB=1";' gives AB=1.
            if (value != null)
                value = value.Replace(";", string.Empty).Replace("\"", string.Empty).Trim();

            return value;
        }
    }
}
