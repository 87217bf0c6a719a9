using Newtonsoft.Json;

namespace TelmeZo.Models
{
    /// <summary>
    /// The signed-in customer's credentials as the key store keeps them: username, password and
    /// the PIN that unlocks them.
    /// </summary>
    public class Account
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Pin { get; set; }

        /// <summary>
        /// JSON of the account, as the key store keeps it; Deserialize reads it back.
        /// </summary>
        public string Serialize() => JsonConvert.SerializeObject(this);

        public static Account Deserialize(string json) => JsonConvert.DeserializeObject<Account>(json);
    }
}
