/*
 * Writes the view's InitData dictionary as JSON into a hidden input with id InitData, after adding
 * a fixed grid search box setting for a Title field with a Contains filter. When InitData is
 * missing or not a dictionary, it renders empty content.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public static class AuditRecordExtend
    {
        public static IHtmlContent RenderAuditRecordInitData(this IHtmlHelper htmlHelper)
        {
            Dictionary<string, object> dic = htmlHelper.ViewData["InitData"] as Dictionary<string, object>;
            if (dic != null)
            {
                // The entry is added to the dictionary held in ViewData itself, and its JSON text
                // is serialized as one string value.
                dic["GridSearchBoxSetting"] = @"[{""Field"":""Title"",""Label"":""标题"",""PropertyType"":""String"",""FilterItems"":[{""op"":""Contains""}]}]";
            }

            if (dic != null && dic.Count > 0)
            {
                string data = JsonConvert.SerializeObject(dic);

                var tag = new TagBuilder("input");
                tag.MergeAttribute("type", "hidden");
                tag.MergeAttribute("id", "InitData");
                tag.MergeAttribute("value", data);

                return tag;
            }

            return new HtmlString(string.Empty);
        }
    }
}
