/*
 * A view that writes nothing, for code that needs an IView to build a ViewContext; RenderAsync
 * completes at once.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewEngines;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 不输出任何内容的视图：只为构造 ViewContext（如在控制器中使用 HtmlHelper）
    /// </summary>
    public class FakeView : IView
    {
        public FakeView(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public Task RenderAsync(ViewContext context)
        {
            return Task.CompletedTask;
        }
    }
}
