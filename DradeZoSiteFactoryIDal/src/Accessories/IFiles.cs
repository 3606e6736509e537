using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 上传文件及文件与信息的关系的数据访问接口
    /// </summary>
    public interface IFiles
    {
        /// <summary>
        /// 记下一个上传的文件，并把它的ID写回 fileInfo.Id
        /// </summary>
        bool Add(AttachFileInfo fileInfo);

        /// <summary>
        /// 分页取得上传的文件，按ID倒序；userName、fileType、keyword 为空时不按它筛选
        /// </summary>
        IList<AttachFileInfo> GetUserFiles(int startRowIndexId, int maxNumberRows, string userName, string fileType, string keyword);

        /// <summary>
        /// 上一次 GetUserFiles 的文件总数
        /// </summary>
        int GetCountNumber();

        /// <summary>
        /// 记下一个文件属于某信息
        /// </summary>
        bool AddInfoFilesRelation(int infoId, int relationType, string filePath);

        /// <summary>
        /// 删除某信息的所有文件关系
        /// </summary>
        bool DeleteInfoFilesRelation(int infoId, int relationType);

        /// <summary>
        /// 某信息的文件
        /// </summary>
        IList<string> GetInfoFilesRelationList(int infoId, int relationType);
    }
}
