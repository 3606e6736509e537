/*
 * Holds one member group row as a mutable object, with IsNull marking a lookup that found nothing.
 * The two settings properties keep XML text as plain strings. Nothing here serializes or parses
 * that text, so turning it into UserPurviewInfo or UserGroupUpgradeSettingInfo objects is the
 * caller's job.
 */
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员组（PE_UserGroups）
    /// </summary>
    public class UserGroupsInfo
    {
        /// <summary>
        /// 初始化 UserGroupsInfo 类的新实例。
        /// </summary>
        public UserGroupsInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserGroupsInfo(bool isNull)
        {
            // Only the flag is set; GroupId stays 0, the strings stay null and GroupType keeps the
            // enum's zero value.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此会员组）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_GroupId;
        /// <summary>
        /// 会员组ID
        /// </summary>
        public int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        private string m_GroupName;
        /// <summary>
        /// 会员组名
        /// </summary>
        public string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        /// <summary>
        /// A fresh instance holds whatever GroupType member has the value zero, since nothing here
        /// assigns a default.
        /// </summary>
        private GroupType m_GroupType;
        /// <summary>
        /// 会员组类型（注册会员组、代理商组、系统组）
        /// </summary>
        public GroupType GroupType
        {
            get { return m_GroupType; }
            set { m_GroupType = value; }
        }

        private string m_Description;
        /// <summary>
        /// 会员组说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Stored as is, with no check that the text is well-formed XML, so a malformed value goes
        /// unnoticed here.
        /// </summary>
        private string m_GroupSetting;
        /// <summary>
        /// 会员组的权限设置（UserPurviewInfo 的 XML 序列化），为空时没有设置
        /// </summary>
        public string GroupSetting
        {
            get { return m_GroupSetting; }
            set { m_GroupSetting = value; }
        }

        private string m_UserGroupUpgradeSetting;
        /// <summary>
        /// 会员组中会员的自动升级参数（UserGroupUpgradeSettingInfo 的 XML 序列化），为空时没有设置
        /// </summary>
        public string UserGroupUpgradeSetting
        {
            // Like GroupSetting, this is independent text; changing one does not touch the other.
            get { return m_UserGroupUpgradeSetting; }
            set { m_UserGroupUpgradeSetting = value; }
        }

        #endregion
    }
}
