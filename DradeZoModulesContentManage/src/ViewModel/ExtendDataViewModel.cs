using System.Collections;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 扩展数据
    /// </summary>
    public class ExtendDataViewModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 选项数据
        /// </summary>
        public List<ValListInfoViewModel> Val { get; set; }
    }

    /// <summary>
    /// One option group of extended data; Multiselect tells whether more than one entry of
    /// Value.Val may be chosen.
    /// </summary>
    public class ValListInfoViewModel
    {
        /// <summary>
        /// 是否多选
        /// </summary>
        public bool Multiselect { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public VluesInfosViewModel Value { get; set; }
    }

    /// <summary>
    /// Option labels and their codes sit in separate untyped ArrayLists, so elements come back as
    /// object and must be cast when read.
    /// </summary>
    public class VluesInfosViewModel
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 标题Code
        /// </summary>
        public string TitleCode { get; set; }
        /// <summary>
        /// 选项集合
        /// </summary>
        public ArrayList Val { get; set; }
        /// <summary>
        /// 选项集合Code
        /// </summary>
        public ArrayList ValCode { get; set; }
    }
}
