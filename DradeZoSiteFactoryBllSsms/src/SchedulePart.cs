/*
 * Business-layer entry point for parts: a private constructor and static methods that each forward
 * one call to an ISchedulePart object, which the DataAccess factory creates once. No member adds
 * validation, caching or conversion, so results and exceptions are the data layer's own.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.DalFactory;

namespace DradeZo.SiteFactory.Bll.Ssms
{
	/// <summary>
	/// 课次数据访问类。
	/// </summary>
	public sealed class SchedulePart 
	{
		//抽象工厂模式创建IDataAccess
        private static readonly ISchedulePart dal = DataAccess.CreateSchedulePart();
        /// <summary>
        /// Blocks instances, so the class is used only through its static methods.
        /// </summary>
        private SchedulePart()
        { }
        
        #region Public 方法
            #region Add 增加课次
            /// <summary>
            /// 增加课次
            /// </summary>
            public static bool Add(SchedulePartInfo schedulePartInfo)
            {
                return dal.Add(schedulePartInfo);
            }
            #endregion

            #region Update 更新课次
            /// <summary>
            /// 更新课次
            /// </summary>
            public static bool Update(SchedulePartInfo schedulePartInfo)
            {
                return dal.Update(schedulePartInfo);
            }
            #endregion

            #region Delete 删除课次
            /// <summary>
            /// 删除课次
            /// </summary>
            public static bool Delete(int partId)
            {
                return dal.Delete(partId);
            }
            #endregion

            #region GetList 课次列表
            /// <summary>
            /// 课次列表
            /// </summary>
            public static IList<SchedulePartInfo> GetList(int startRowIndexId, int maxNumberRows)
            {
                // The start index and row count are passed through unchanged for the data layer to
                // page with.
                return dal.GetList(startRowIndexId, maxNumberRows);
            }
            #endregion

            #region ExistsPartName 课次名是否存在
            /// <summary>
            /// 课次名是否存在
            /// </summary>
            public static bool ExistsPartName(string PartName)
            {
                // The name is passed exactly as given, with no trimming or case change here.
                return dal.ExistsPartName(PartName);
            }

            #endregion

            #region GetPartById 获取课次信息
            /// <summary>
            ///获取课次信息
            /// </summary>
            public static SchedulePartInfo GetPartById(int id)
            {
                return dal.GetPartById(id);
            }
            #endregion

            #region GetPartNameBy 根据节次ID获取名称
            /// <summary>
            /// 根据节次ID获取名称
            /// </summary>
            public static string GetPartNameBy(int partId)
            {
                // Takes the same kind of int part ID that schedule rows carry in their PartID
                // column and returns a plain string.
                return dal.GetPartNameBy(partId);
            }

            #endregion

            #region IsPart 判断是否有课次信息
            /// <summary>
            /// 判断是否有课次信息
            /// </summary>
            public static bool IsPart()
            {
                // Takes no filter, so the answer is not tied to any single part ID.
                return dal.IsPart();               
            }

            #endregion
        #endregion
	}
}
