/*
 * Binds one request key to a list of permission names, accepting repeated keys as well as
 * comma-separated text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 绑定表格请求的操作权限名：同名的多个值或以逗号分隔的值
    /// </summary>
    public class GridActionPurviewModelBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var values = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            // For example, values "edit,delete" and " edit " give ["edit", "delete"]; blank items
            // are dropped, and Distinct is case-sensitive.
            ICollection<string> purviews = values.Values.SelectMany(v => (v ?? string.Empty).Split(','))
                .Select(v => v.Trim()).Where(v => v.Length > 0).Distinct().ToList();
            // A missing key yields an empty list, still reported as success.
            bindingContext.Result = ModelBindingResult.Success(purviews);
            return Task.CompletedTask;
        }
    }
}
