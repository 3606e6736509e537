using DradeZo.Foundation.Provider;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// Stand-in for the collection (gathering) module's history (not in this repository): there is no collected
    /// content's history to delete.
    /// </summary>
    public class CollectionHistoryProvider : ICollectionHistoryProvider
    {
        public void Delete(string moldName, int contentId)
        {
        }
    }
}
