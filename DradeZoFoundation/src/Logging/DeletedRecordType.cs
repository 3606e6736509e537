/*
 * Kind of deleted item, whose ToString name becomes the subfolder DeletedInfoRecorder writes into.
 */
namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 删除记录的内容类型
    /// </summary>
    public enum DeletedRecordType
    {
        Content = 0,
        Article = 1,
        Photo = 2,
        Video = 3,
        PublicInformation = 4,
        Archive = 5
    }
}
