using System.Web.Mvc;
using DradeZo.Foundation.Config;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 模块配置的后台页面（.NET Framework 版）：Config 显示当前配置，提交后保存。提交的表单写在当前配置的副本上，
    /// 表单没有的项保持原值
    /// </summary>
    public abstract class ConfigController<TConfig> : AdminBaseController where TConfig : BaseConfig<TConfig>, new()
    {
        static ConfigController()
        {
            ModelBinders.Binders[typeof(TConfig)] = new ConfigModelBinder();
        }

        [HttpGet]
        public virtual ActionResult Config()
        {
            ViewBag.PageTitle = GetModelDisplayName(typeof(TConfig));
            return View(BaseConfig<TConfig>.Instance);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Config(TConfig config)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            config.Save();
            return SuccessMessage("保存" + GetModelDisplayName(typeof(TConfig)) + "成功！", Url.AdminAction("Config"));
        }

        private class ConfigModelBinder : DefaultModelBinder
        {
            protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, System.Type modelType)
            {
                return JsonConvert.DeserializeObject(JsonConvert.SerializeObject(BaseConfig<TConfig>.Instance), modelType);
            }
        }
    }
}
