namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 公开信息的标题、所属节点与地址
    /// </summary>
    public class PublicInformationInfo
    {
        public int PublicInformationId { get; set; }

        public string Title { get; set; }

        public int NodeId { get; set; }

        public Node Node { get; set; }

        public string ContentUrl { get; set; }
    }
}
