/*
 * Declares async loading of a named assembly resource as text.
 */
using System.Threading.Tasks;

namespace AlmeTix.Shared.Services.Interfaces
{
    public interface IAssemblyResourceLoader
    {
        Task<string> LoadStringAsync(string name);
    }
}
