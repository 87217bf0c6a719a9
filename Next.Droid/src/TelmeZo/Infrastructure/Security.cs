using System.Security.Cryptography;
using System.Text;
using AlmeTix.Shared;
using AlmeTix.Shared.Providers;
using Microsoft.Extensions.DependencyInjection;

namespace TelmeZo.Infrastructure
{
    /// <summary>
    /// Encrypts a value the app hands to the shop's website in a cookie: AES with the key the build
    /// shares with the website (IConfigurationProvider.CookieEncryptionKey, hashed to 256 bits), a
    /// fresh IV written before the cipher text. Its callers always pass true; nothing in the code says
    /// what false would change, so the flag is kept and not read.
    /// </summary>
    public class Security
    {
        public Security(bool secure)
        {
        }

        public byte[] Encrypt(string text)
        {
            var key = Ioc.Default.GetRequiredService<IConfigurationProvider>().CookieEncryptionKey;
            using var aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            var cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            return [.. aes.IV, .. cipher];
        }
    }
}
