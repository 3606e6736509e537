using System;
using System.Collections;
using System.Collections.Generic;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-科目
    /// </summary>
    public sealed class Subject
    {
        private Subject() { }
        private static readonly ISubject dal = DataAccess.CreateSubject();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(SubjectInfo subjectInfo)
        {
            return dal.Add(subjectInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(SubjectInfo subjectInfo)
        {
            return dal.Update(subjectInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int subjectId)
        {
            return dal.Delete(subjectId);
        }

        /// <summary>
        /// 删除一组科目
        /// </summary>
        public static bool Delete(string id)
        {
            if (!DataValidator.IsValidId(id))
            {
                return false;
            }
            foreach (string s in id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!Delete(DataConverter.CLng(s)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static SubjectInfo GetSubjectById(int id)
        {
            return dal.GetSubjectById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<SubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, status);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfSubject()
        {
            return dal.GetTotalOfSubject();
        }

        /// <summary>
        /// 根据科目Id返回科目名称
        /// </summary>
        public static string GetSubjectsNameBysubjectId(int subjectId)
        {
            return dal.GetSubjectsNameBysubjectId(subjectId);
        }

        /// <summary>
        /// 根据科目名称返回科目Id
        /// </summary>
        public static int GetSubjectIdBySubjectsName(string subjectsName)
        {
            return dal.GetSubjectIdBySubjectsName(subjectsName);
        }

        /// <summary>
        /// 返回某状态的科目数
        /// </summary>
        public static int SubjectNum(int status)
        {
            return dal.SubjectNum(status);
        }

        /// <summary>
        /// 检查科目是否重名
        /// </summary>
        public static bool ExistssubjectName(string subjectName)
        {
            return dal.ExistssubjectName(subjectName);
        }

        /// <summary>
        /// 设置科目状态
        /// </summary>
        public static bool LockedSubject(int subjectId, int status)
        {
            return dal.LockedSubject(subjectId, status);
        }

        /// <summary>
        /// 返回正常科目的Id
        /// </summary>
        public static ArrayList GetSubjectId()
        {
            return dal.GetSubjectId();
        }
    }
}
