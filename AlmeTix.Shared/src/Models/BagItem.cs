/*
 * Shopping bag line model whose Attributes property builds a fresh key/value map of the item each
 * time it is read. Most key names come from IFirebaseStrings in the global container.
 */
using System.Collections.Generic;
using AlmeTix.Shared.Providers.Interfaces;

namespace AlmeTix.Shared.Services.Order
{
	public class BagItem
    {
		public BagItem()
		{
			
		}

		public Dictionary<object, object> Attributes
		{
			get
			{
                // Resolved on every read, so IFirebaseStrings must be registered in
                // IoCContainer.Current before Attributes is used.
                var FirebaseStrings = IoCContainer.Current.Resolve<IFirebaseStrings>();

				// Price is stored under both the Price and the Value keys, and the variant key
				// takes OptionNumber. If two resolved keys are equal, the initializer's Add
				// throws.
				return new Dictionary<object, object>
				{
                    { FirebaseStrings.ItemName, ItemName },
                    { FirebaseStrings.ItemId, ItemNumber },
                    { FirebaseStrings.Price, Price },
                    { FirebaseStrings.Value, Price },
                    { FirebaseStrings.ItemVariant, OptionNumber },
                    { FirebaseStrings.ItemCategory, ItemCategory },
                    { FirebaseStrings.Quantity, Quantity },
                    { FirebaseStrings.ItemBrand, Brand },
                    { "linked_item_number", LinkedItemNo },
                    { "linked_option_number", LinkedOptionNo },
                    { "origin", OriginUrl }
				}; 
			}
		}

		public string ItemName { get; set; }

		public string ItemNumber { get; set; }

		public string OptionNumber { get; set; }

		public string ItemVariant { get; set; }

		public int Quantity { get; set; }

		public double Price { get; set; }

		public double OriginalPrice { get; set; }

		/// <summary>
		/// E.g. OriginalPrice 20 and Price 15 give true; equal prices give false.
		/// </summary>
		public bool IsMarkdownItem => OriginalPrice > Price;

		public AlmeTix.Shared.Enumerations.MarkdownType MarkdownType { get; set; }

		public bool IsPremiumBrand { get; set; }

		public string ItemCategory { get; set; }

		public string Brand { get; set; }

		public string LinkedItemNo { get; set; }

		public string LinkedOptionNo { get; set; }

		public string OriginUrl { get; set; }

		public string Chain { get; set; }
	}
}
