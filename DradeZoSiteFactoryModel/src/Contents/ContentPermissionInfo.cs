/*
 * Holds the read permission and charging settings of one content item, keyed by GeneralId: who may
 * read it, the point cost per read, how repeat reads are charged, and the divide percentage.
 * Properties store values on private fields without checks, and IsNull flags a placeholder built
 * for a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 内容的阅读权限与收费（PE_ContentPermission）
    /// </summary>
    [Serializable]
    public class ContentPermissionInfo
    {
        /// <summary>
        /// 初始化 ContentPermissionInfo 类的新实例。
        /// </summary>
        public ContentPermissionInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ContentPermissionInfo(bool isNull)
        {
            // new ContentPermissionInfo(false) gives the same state as the parameterless
            // constructor.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_GeneralId;
        /// <summary>
        /// 内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_PermissionType;
        /// <summary>
        /// 阅读权限：0 继承栏目，1 会员，2 指定会员组
        /// </summary>
        public int PermissionType
        {
            get { return m_PermissionType; }
            set { m_PermissionType = value; }
        }

        /// <summary>
        /// Kept as one string such as "2,5"; nothing here splits it or checks it against
        /// PermissionType.
        /// </summary>
        private string m_ArrGroupId;
        /// <summary>
        /// 允许阅读的会员组ID，逗号分隔
        /// </summary>
        public string ArrGroupId
        {
            get { return m_ArrGroupId; }
            set { m_ArrGroupId = value; }
        }

        /// <summary>
        /// Any int is accepted, including 0 and negatives.
        /// </summary>
        private int m_InfoPoint;
        /// <summary>
        /// 阅读一次所需的点数
        /// </summary>
        public int InfoPoint
        {
            get { return m_InfoPoint; }
            set { m_InfoPoint = value; }
        }

        private int m_ChargeType;
        /// <summary>
        /// 重复收费方式
        /// </summary>
        public int ChargeType
        {
            get { return m_ChargeType; }
            set { m_ChargeType = value; }
        }

        /// <summary>
        /// PitchTime and ReadTimes are separate fields; neither is chosen by ChargeType here, so
        /// both keep their values whatever ChargeType holds.
        /// </summary>
        private int m_PitchTime;
        /// <summary>
        /// 重复收费的间隔小时数
        /// </summary>
        public int PitchTime
        {
            get { return m_PitchTime; }
            set { m_PitchTime = value; }
        }

        private int m_ReadTimes;
        /// <summary>
        /// 重复收费的阅读次数
        /// </summary>
        public int ReadTimes
        {
            get { return m_ReadTimes; }
            set { m_ReadTimes = value; }
        }

        /// <summary>
        /// Stored as a plain int; no 0 to 100 limit is enforced.
        /// </summary>
        private int m_DividePercent;
        /// <summary>
        /// 分成比例
        /// </summary>
        public int DividePercent
        {
            get { return m_DividePercent; }
            set { m_DividePercent = value; }
        }

        #endregion
    }
}
