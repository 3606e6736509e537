using System.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 内容的阅读权限与收费
    /// </summary>
    public sealed class PermissionContent
    {
        private PermissionContent() { }

        private static readonly IPermissionContent dal = DataAccess.CreateContentPermission();

        /// <summary>
        /// 内容的阅读权限与收费设置；没有设置（继承栏目的权限）时为 null
        /// </summary>
        public static ContentPermissionInfo GetContentPermissionInfoById(int generalId)
        {
            return dal.GetContentPermissionInfoById(generalId);
        }

        /// <summary>
        /// 保存内容数据（添加后带有 GeneralId）中的阅读权限与收费字段：PermissionType、ArrGroupId、InfoPoint、
        /// ChargeType、PitchTime、ReadTimes、DividePercent
        /// </summary>
        public static bool AddCharge(DataTable contentData)
        {
            var info = new ContentPermissionInfo();
            info.GeneralId = DataConverter.CLng(GetValue(contentData, "GeneralId"));
            info.PermissionType = DataConverter.CLng(GetValue(contentData, "PermissionType"));
            info.ArrGroupId = GetValue(contentData, "ArrGroupId");
            info.InfoPoint = DataConverter.CLng(GetValue(contentData, "InfoPoint"));
            info.ChargeType = DataConverter.CLng(GetValue(contentData, "ChargeType"));
            info.PitchTime = DataConverter.CLng(GetValue(contentData, "PitchTime"));
            info.ReadTimes = DataConverter.CLng(GetValue(contentData, "ReadTimes"));
            info.DividePercent = DataConverter.CLng(GetValue(contentData, "DividePercent"));
            return info.GeneralId > 0 && dal.Save(info);
        }

        private static string GetValue(DataTable contentData, string fieldName)
        {
            DataRow[] rows = contentData.Select("FieldName = '" + fieldName + "'");
            return rows.Length > 0 ? rows[0]["FieldValue"].ToString() : string.Empty;
        }
    }
}
