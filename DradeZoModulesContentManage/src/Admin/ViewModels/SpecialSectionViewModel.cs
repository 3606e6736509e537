/*
 * Carries one special section entry for the admin UI, with its name, its links, the name of its
 * content mold, and its position in a tree through a parent id and a leaf flag. It has no
 * attributes or logic.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class SpecialSectionViewModel
    {
        public int TreeParentNodeId { get; set; }
        public string IndexUrl { get; set; }
        public string LinkUrl { get; set; }
        public string MoldName { get; set; }

        public string Name { get; set; }
        public int? ParentId { get; set; }
        public bool IsLeaf { get; set; }

        /// <summary>
        /// Checked and IconSkin hold display state only, and nothing in this class sets them.
        /// </summary>
        public bool Checked { get; set; }

        public string IconSkin { get; set; }
    }



}
