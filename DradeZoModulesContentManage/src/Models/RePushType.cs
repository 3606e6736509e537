/*
 * How content is pushed again: 0 edits and re-pushes the existing data, 1 deletes it and pushes
 * anew, 2 does both the edit-and-re-push and a new push.
 */
using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    public enum RePushType
    {
        /// <summary>
        /// 修改并重新报送原有数据
        /// </summary>
        [Display(Name = "修改并重新报送原有数据")]
        RePush=0,

        /// <summary>
        /// 删除+新增报送
        /// </summary>
        [Display(Name = "删除+新增报送")]
        DeleteAndAdd=1,

        /// <summary>
        /// 修改并重新报送+新增报送
        /// </summary>
        [Display(Name = "修改并重新报送+新增报送")]
        RePushAndAdd=2
    }
}
