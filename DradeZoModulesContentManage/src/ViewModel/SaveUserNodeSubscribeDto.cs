/*
 * Carries a site id and a string of node ids to save.
 */
namespace DradeZo.Modules.ContentManage.ViewModel
{
    public class SaveUserNodeSubscribeDto
    {
        public string NodeIds { get; set; }

        public int SiteId { get; set; }
    }
}
