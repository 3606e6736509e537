/*
 * Generic admin controller for one site-wide settings type. GET shows the shared BaseConfig
 * instance; POST validates the bound settings and saves them.
 */
using DradeZo.Foundation.Config;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 编辑一种全站配置（<see cref="BaseConfig{T}"/>）的控制器
    /// </summary>
    public abstract class ConfigController<TConfig> : AdminBaseController where TConfig : BaseConfig<TConfig>, new()
    {
        protected ConfigController(ILogger logger = null) : base(logger)
        {
        }

        /// <summary>
        /// 配置的显示名称
        /// </summary>
        protected override string GetModelDisplayName()
        {
            return GetModelDisplayName(typeof(TConfig));
        }

        [HttpGet]
        public virtual ActionResult Config()
        {
            ViewBag.PageTitle = ModelDisplayName;
            return View(BaseConfig<TConfig>.Instance);
        }

        [HttpPost, DataChanged]
        public virtual ActionResult Config(TConfig config)
        {
            // Invalid input returns the first validation error and nothing is saved.
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            config.Save();
            // The success message carries this controller's Config action as its follow-up
            // address.
            return SuccessMessage("保存" + ModelDisplayName + "成功！", Url.AdminAction("Config"), false);
        }
    }
}
