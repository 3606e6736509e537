using System.Collections.Generic;
using System.Data;
using System.Linq;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController
    {
        /// <summary>
        /// 导入文件中可用的扩展字段列（节点模型 1 的扩展字段名，与编辑、保存时相同）
        /// </summary>
        private List<string> GetExtendFieldValues()
        {
            return nodeExtendFieldLogic.GetMany(x => x.MoldId == 1).Select(x => x.ExtendFieldName).ToList();
        }

        /// <summary>
        /// 每行的扩展字段列写入对应节点的扩展内容；文件中没有的字段取默认值
        /// </summary>
        private void SetExtendFieldValues(IEnumerable<Node> nodes, DataTable dt)
        {
            var extendFields = nodeExtendFieldLogic.GetMany(x => x.MoldId == 1).ToList();
            var rowIndex = 0;
            foreach (var node in nodes)
            {
                var row = dt.Rows[rowIndex++];
                var extendContent = new ExtendContent();
                extendContent.InitExtendContent(extendFields, null);
                foreach (var field in extendFields.Where(f => dt.Columns.Contains(f.ExtendFieldName)))
                {
                    extendContent[field.ExtendFieldName] = row[field.ExtendFieldName]?.ToString();
                }
                node.NodeMoldId = 1;
                node.ExtendContent = extendContent.ToString();
            }
        }
    }
}
