/*
 * Handles question categories through a shared IQuestionCategory instance. GetCategoryIdList
 * builds a comma-separated id string from the child list that GetCategoryList returns, then adds
 * the category's own id. Deleting a category first deletes its questions through
 * QuestionManage.DeleteByCategoryId, which also runs point handling and reply removal, and only
 * then removes the category row. OrderCategory sorts a list and saves each entry in turn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 问题分类
    /// </summary>
    public sealed class QuestionCategory
    {
        /// <summary>
        /// Created once by DataAccess.CreateQuestionCategory and shared by all static members.
        /// </summary>
        private static readonly IQuestionCategory dal = DataAccess.CreateQuestionCategory();
        private QuestionCategory() { }

        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(QuestionCategoryInfo categoryInfo)
        {
            return dal.Add(categoryInfo);
        }


        /// <summary>
        /// 通过一个分类Id得到当前父节点的所有节点Id列表，通过这里读缓存
        /// </summary>
        public static string GetCategoryIdList(int categoryId)
        {
            // The children of categoryId as the store returns them; the given id itself is added
            // after the loop.
            IList<QuestionCategoryInfo> list = GetCategoryList(categoryId);
            StringBuilder sb = new StringBuilder();
            foreach (QuestionCategoryInfo entity in list)
            {
                // Each child id is appended through StringHelper.AppendString with a comma as the
                // separator.
                StringHelper.AppendString(sb, entity.CategoryID.ToString(), ",");
            }

            // With children present, the category's own id is added after a comma. With no
            // children the result is just the id itself, for example 2, so the returned string is
            // never empty.
            if (sb.Length > 0)
            {
                sb.Append(",");
                sb.Append(categoryId);
            }
            else
            {
                sb.Append(categoryId);
            }

            return sb.ToString();
        }


        /// <summary>
        /// 更新一个问题分类
        /// </summary>
        /// <param name="categoryInfo">问题分类实体</param>
        /// <returns>更新成功否</returns>
        public static bool Update(QuestionCategoryInfo categoryInfo)
        {
            return dal.Update(categoryInfo);
        }

        /// <summary>
        /// 通过ID删除分类记录
        /// </summary>
        public static bool Delete(string id)
        {
            // Questions in the category are removed first, through QuestionManage, so each one
            // also goes through its point penalty and reply deletion. That call's result is not
            // checked, and the category row is deleted regardless.
            QuestionManage.DeleteByCategoryId(id);
            return dal.Delete(id);
        }

        /// <summary>
        /// 通过Id得到分类
        /// </summary>
        public static QuestionCategoryInfo GetCategoryById(int id)
        {
            return dal.GetCategoryById(id);
        }

        /// <summary>
        /// 返回分类名称
        /// </summary>
        public static DataTable GetCategoryName(string categoryIds)
        {
            return dal.GetCategoryName(categoryIds);
        }

        /// <summary>
        /// 分类列表
        /// </summary>
        public static IList<QuestionCategoryInfo> GetList(int startRowIndexId, int maxNumberRows, string parent)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, parent);
        }

        /// <summary>
        /// 得到分类总记录
        /// </summary>
        public static int GetTotalOfCategory(string parent)
        {
            return dal.GetTotalOfCategory();
        }
        /// <summary>
        /// 得到父类列表
        /// </summary>
        public static IList<QuestionCategoryInfo> GetParentCategory(int id)
        {
            id=0;
            return dal.GetCategoryList(id);
        }
        /// <summary>
        /// 得到下级列表
        /// </summary>
        public static IList<QuestionCategoryInfo> GetCategoryByParentID(int id)
        {       return dal.GetCategoryList(id);
            
        }

        /// <summary>
        /// 判断这个节点是否有子节点
        /// </summary>
        public static bool HasChild(int id)
        {
            return dal.HasChild(id);
        }

        /// <summary>
        /// 最大字段id
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 得到分类最大的排序Id值
        /// </summary>
        public static int GetMaxOrderId(int id)
        {
            return dal.GetMaxOrderId(id);
        }

        /// <summary>
        /// 得到该节点的所有子节点列表
        /// </summary>
        public static IList<QuestionCategoryInfo> GetCategoryList(int id)
        {
            return dal.GetCategoryList(id);
        }


        /// <summary>
        /// 排序
        /// </summary>
        public static void OrderCategory(IList<QuestionCategoryInfo> list)
        {
            // The cast needs an actual List<QuestionCategoryInfo>; any other IList implementation
            // throws InvalidCastException here.
            List<QuestionCategoryInfo> _list = (List<QuestionCategoryInfo>)list;
            // Sorting uses QuestionCategoryInfo's own comparison and works in place on the
            // caller's list; then every entry is written back one at a time through Update, and no
            // result is reported.
            _list.Sort();
            foreach (QuestionCategoryInfo category in _list)
                Update(category);
        }
    }
}
