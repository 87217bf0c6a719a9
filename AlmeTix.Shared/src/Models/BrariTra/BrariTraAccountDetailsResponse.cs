using System.Globalization;
using Newtonsoft.Json;

namespace AlmeTix.Shared.Models.BrariTra
{
    /// <summary>
    /// The signed-in customer's credit account card as the account API returns it.
    /// </summary>
    public class BrariTraAccountDetailsResponse
    {
        public string FullName { get; set; }
        public string CardNumber { get; set; }
        public string IssueNumber { get; set; }
        public string StartDate { get; set; }
        public string ExpiryDate { get; set; }
        public string QRString { get; set; }
        public bool IsDirectoryCard { get; set; }
        public decimal AvailableCredit { get; set; }

        /// <summary>
        /// The account is held in pounds, so the credit reads "£1,234.50".
        /// </summary>
        public string GetAvailableCreditString()
        {
            return "£" + AvailableCredit.ToString("N2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// JSON of the card, as the key store keeps it; Deserialize reads it back.
        /// </summary>
        public string Serialize() => JsonConvert.SerializeObject(this);

        public static BrariTraAccountDetailsResponse Deserialize(string json) => JsonConvert.DeserializeObject<BrariTraAccountDetailsResponse>(json);
    }
}
