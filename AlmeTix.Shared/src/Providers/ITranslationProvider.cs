/*
 * Translates strings, and has an asynchronous InitAsync that receives an IAssemblyResourceLoader.
 */
using System.Threading.Tasks;
using AlmeTix.Shared.Services.Interfaces;

namespace AlmeTix.Shared.Providers
{
    public interface ITranslationProvider
    {
        string Translate(string text);

        Task InitAsync(IAssemblyResourceLoader loader);
    }
}
