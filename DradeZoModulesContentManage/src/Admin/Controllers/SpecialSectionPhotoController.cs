/*
 * Gives Photo items the shared special-section admin screens; the generic base holds all
 * behaviour, closed here over Photo, its view model and its content logic.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// The name must stay "SpecialSection" plus the photo MoldType, because
    /// SpecialSectionController builds its redirect target from that string.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SpecialSectionPhotoController : BaseSpecialSectionController<Photo, SpecialSectionPhotoViewModel, BaseContentLogic<Photo>>
    {
        /// <summary>
        /// Hands each dependency straight to the base constructor and keeps nothing itself.
        /// </summary>
        public SpecialSectionPhotoController(NodeLogic nodeLogic, SpecialLogic specialLogic, SpecialSectionContentLogic specialSectionContentLogic, SpecialSectionLogic specialSectionLogic, IManagerProvider managerProvider, ILogger<SpecialSectionPhotoController> logger) : base(nodeLogic, specialLogic, specialSectionContentLogic, specialSectionLogic, managerProvider, logger)
        {
        }
    }
}
