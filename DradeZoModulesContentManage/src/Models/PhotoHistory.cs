/*
 * History entry for a photo, adding to BaseHistory a navigation to the Photo keyed by SourceId.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.History;

namespace DradeZo.Modules.ContentManage.Models
{
    [DisplayName("图片历史记录")]
    public class PhotoHistory : BaseHistory
    {
        [ForeignKey("SourceId")]
        public virtual Photo Photo { get; set; }
    }
}
