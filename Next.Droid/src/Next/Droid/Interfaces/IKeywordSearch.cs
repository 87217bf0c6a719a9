using System.Threading.Tasks;

namespace Next.Droid.Interfaces
{
    /// <summary>
    /// A keyword search screen, as its result cells and recommendation tiles see it: they run a
    /// search for a keyword and save the typed search to the recent searches.
    /// </summary>
    public interface IKeywordSearch
    {
        Task SearchAsync(string keyword, bool isSuggestion = false);

        Task SaveSearchAsync();
    }
}
