using DradeZo.Foundation.Provider;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// Stand-in for the search module's keyword statistics (not in this repository): searched keywords are not recorded.
    /// </summary>
    public class FulltextSearchProvider : IFulltextSearchProvider
    {
        public void AddFullTextByKeyword(string keywords)
        {
        }
    }
}
