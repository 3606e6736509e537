using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 会议数据访问接口
    /// </summary>
    public interface IMeeting
    {
        /// <summary>
        /// 添加一条记录
        /// </summary>
        bool Add(MeetingInfo meetingInfo);

        /// <summary>
        /// 修改一条记录
        /// </summary>
        bool Update(MeetingInfo meetingInfo);

        /// <summary>
        /// 删除一条记录
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除多条记录
        /// </summary>
        bool Delete(string ids);

        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        MeetingInfo GetMeetingById(int id);

        /// <summary>
        /// 根据查询条件获取一页记录
        /// </summary>
        IList<MeetingInfo> GetList(int startRowIndexId, int maxNumberRows, string filter);

        /// <summary>
        /// 搜索记录
        /// </summary>
        IList<MeetingInfo> GetList(int startRowIndexId, int maxNumberRows, int type, string searchType, string keyword);

        /// <summary>
        /// 根据类别获得列表
        /// </summary>
        IList<MeetingInfo> GetAllListByMeetingType(int meetType);

        /// <summary>
        /// 获取记录总数
        /// </summary>
        int GetTotalOfMeeting();
    }
}
