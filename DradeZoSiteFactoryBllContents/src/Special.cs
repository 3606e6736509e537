using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 专题：专题与专题类别的查询，把内容加入专题
    /// </summary>
    public sealed class Special
    {
        private Special() { }

        private static readonly ISpecial dal = DataAccess.CreateSpecial();

        /// <summary>
        /// 取得专题；没有时 IsNull 为 true
        /// </summary>
        public static SpecialInfo GetSpecialInfoById(int specialId)
        {
            return dal.GetSpecialInfoById(specialId);
        }

        /// <summary>
        /// 取得专题类别；没有时 IsNull 为 true
        /// </summary>
        public static SpecialCategoryInfo GetSpecialCategoryInfoById(int specialCategoryId)
        {
            return dal.GetSpecialCategoryInfoById(specialCategoryId);
        }

        /// <summary>
        /// 所有专题
        /// </summary>
        public static IList<SpecialInfo> GetSpecialList()
        {
            return dal.GetSpecialList();
        }

        /// <summary>
        /// 专题树：先是所有专题（Id -1），然后每个专题类别后跟它的专题
        /// </summary>
        public static IList<SpecialTree> GetSpecialTree()
        {
            List<SpecialTree> tree = new List<SpecialTree>();
            SpecialTree all = new SpecialTree();
            all.Id = -1;
            all.Name = "所有专题";
            tree.Add(all);
            IList<SpecialInfo> specials = dal.GetSpecialList();
            for (int i = 0; i < specials.Count; i++)
            {
                if (i == 0 || specials[i - 1].SpecialCategoryId != specials[i].SpecialCategoryId)
                {
                    SpecialTree category = new SpecialTree();
                    category.Id = specials[i].SpecialCategoryId;
                    category.Name = dal.GetSpecialCategoryInfoById(specials[i].SpecialCategoryId).SpecialCategoryName;
                    category.IsSpecialCategory = true;
                    tree.Add(category);
                }
                SpecialTree special = new SpecialTree();
                special.Id = specials[i].SpecialId;
                special.Name = specials[i].SpecialName;
                bool isLast = i == specials.Count - 1 || specials[i + 1].SpecialCategoryId != specials[i].SpecialCategoryId;
                special.TreeLineType = isLast ? TreeLineType.Last : TreeLineType.Middle;
                tree.Add(special);
            }
            return tree;
        }

        /// <summary>
        /// 专题树中一行的树形线条（专题缩进一级）
        /// </summary>
        public static string TreeLine(TreeLineType treeLineType)
        {
            switch (treeLineType)
            {
                case TreeLineType.Middle:
                    return "&nbsp;&nbsp;&nbsp;├";
                case TreeLineType.Last:
                    return "&nbsp;&nbsp;&nbsp;└";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 内容所属的专题ID，以逗号分隔
        /// </summary>
        public static string GetSpecialInfoIds(int generalId)
        {
            return dal.GetSpecialInfoIds(generalId);
        }

        /// <summary>
        /// 把一条内容加入各专题（specialIds 以逗号分隔）
        /// </summary>
        public static bool AddContentToSpecialInfoByGeneralId(int generalId, string specialIds)
        {
            bool result = true;
            foreach (string specialId in specialIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result = dal.AddContentToSpecialInfo(generalId, Convert.ToInt32(specialId)) && result;
            }
            return result;
        }

        /// <summary>
        /// 把各内容（generalIds 以逗号分隔）加入各专题（specialIds 以逗号分隔）
        /// </summary>
        public static bool AddContentToSpecialInfoByGeneralId(string specialIds, string generalIds)
        {
            return AddContentToSpecialInfos(specialIds, generalIds);
        }

        /// <summary>
        /// 把各内容（generalIds 以逗号分隔）加入各专题（specialIds 以逗号分隔）
        /// </summary>
        public static bool AddContentToSpecialInfos(string specialIds, string generalIds)
        {
            bool result = true;
            foreach (string generalId in generalIds.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result = AddContentToSpecialInfoByGeneralId(Convert.ToInt32(generalId), specialIds) && result;
            }
            return result;
        }
    }
}
