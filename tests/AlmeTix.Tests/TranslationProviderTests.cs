using System.Threading.Tasks;
using TelmeZo.Providers;
using TelmeZo.Services;
using AlmeTix.Shared.Services.Interfaces;
using Xunit;

namespace AlmeTix.Tests
{
    public class TranslationProviderTests
    {
        private class StringsLoader : IAssemblyResourceLoader
        {
            public string Name;
            public Task<string> LoadStringAsync(string name)
            {
                Name = name;
                return Task.FromResult("{\"Add To Bag\":{\"DefaultText\":\"Add to bag\",\"Languages\":{\"fr\":\"Ajouter au panier\"}}}");
            }
        }

        [Fact]
        public async Task TranslatesFromItsStringsIntoTheServicesLanguage()
        {
            var loader = new StringsLoader();
            var provider = new TranslationProvider();
            await provider.InitAsync(loader);
            Assert.Equal(TranslationProvider.StringsResourceName, loader.Name);

            var language = BaseService.LanguageCode;
            try
            {
                BaseService.LanguageCode = "fr-fr";
                Assert.Equal("Ajouter au panier", provider.Translate("Add To Bag"));
                BaseService.LanguageCode = "en-gb";
                Assert.Equal("Add to bag", provider.Translate("Add To Bag"));
                Assert.Equal("Checkout", provider.Translate("Checkout"));
            }
            finally
            {
                BaseService.LanguageCode = language;
            }
        }
    }
}
