/*
 * Pairs a content mold Id with its AllowCrossMoldPushTargetContentMold entries for an admin view.
 */
using DradeZo.Modules.ContentManage;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class AllowCrossMoldPushTargetContentMoldViewModel
    {
        public int MoldId { get; set; }

        /// <summary>
        /// Nothing here creates the collection, so it is null until assigned.
        /// </summary>
        public IEnumerable<AllowCrossMoldPushTargetContentMold> AllowCrossMoldPushTargetContentMolds
        {
            get; set;
        }
    }
}
