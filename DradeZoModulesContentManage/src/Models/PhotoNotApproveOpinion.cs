/*
 * Entity model for the opinion given when a photo is rejected. It links the opinion text, capped
 * at 1000 characters, to the photo through ContentId and to the administrator through
 * AdministratorId, and it stores the rejection time.
 */
using DradeZo.Foundation.Annotations;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Modules.Common.Models;

// ReSharper disable  VirtualMemberCallInConstructor

namespace DradeZo.Modules.ContentManage.Models
{
    [DisplayName("图片退稿意见")]
    public class PhotoNotApproveOpinion : IContentNotApproveOpinion
    {
        [IdAttribute]
        public int OpinionId { get; set; }

        [SuperordinateIdAttribute]
        public int ContentId { get; set; }

        [TextAttribute("退稿意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        [SuperordinateIdAttribute(ShowForEdit = true, Modifiable =true)]
        public int AdministratorId { get; set; }

        [TextAttribute("退稿人名称")]
        public string AdministratorName
        {
            get
            {
                // A stored name that is not empty wins. Otherwise the loaded Administrator's name
                // is used, or an empty string if no Administrator is loaded. Example: stored ""
                // and an Administrator named X gives X.
                return string.IsNullOrEmpty(administratorName) ? Administrator?.AdministratorName ?? string.Empty : administratorName;
            }

            set
            {
                administratorName = value;
            }
        }

        public virtual Administrator Administrator { get; set; }

        [ForeignKey("ContentId")]
        public virtual Photo Photo { get; set; }

        public DateTime NotApproveTime { get; set; }

        /// <summary>
        /// Starts empty so the getter falls back to Administrator until a name is set; setting null
        /// or "" restores that fallback.
        /// </summary>
        private string administratorName = string.Empty;
    }
}
