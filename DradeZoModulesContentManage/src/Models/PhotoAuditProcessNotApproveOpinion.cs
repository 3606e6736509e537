/*
 * Entity model for the opinion recorded when a photo is sent back during an audit process. It
 * links opinion text of at most 1000 characters to the photo through ContentId and to the
 * administrator through AdministratorId, and it stores the time of sending back.
 */
using DradeZo.Foundation.Annotations;
using System;
using System.ComponentModel;
using DradeZo.Modules.Common.Models;
using System.ComponentModel.DataAnnotations.Schema;

// ReSharper disable  VirtualMemberCallInConstructor

namespace DradeZo.Modules.ContentManage.Models
{
    [DisplayName("图片退回重审意见")]
    public class PhotoAuditProcessNotApproveOpinion : IContentAuditProcessNotApproveOpinion
    {
        [IdAttribute]
        public int OpinionId { get; set; }

        [SuperordinateIdAttribute]
        public int ContentId { get; set; }

        [TextAttribute("退审意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// Unlike ContentId, this link is flagged ShowForEdit and Modifiable.
        /// </summary>
        [SuperordinateIdAttribute(ShowForEdit =true,Modifiable =true)]
        public int AdministratorId { get; set; }

        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// ContentId doubles as the foreign key of Photo, so both must refer to the same photo.
        /// </summary>
        [ForeignKey("ContentId")]
        public virtual Photo Photo { get; set; }

        public DateTime NotApproveTime { get; set; }

        private string administratorName = string.Empty;
    }
}
