using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 表格的一页数据（JSON：Rows、PageIndex、PageCount、TotalItemCount）。每行的简单属性照写；对象和集合属性只在
    /// 有 [GridColumn(ComplexModelInclude = "...")] 时写出，且只写其中列出的成员
    /// </summary>
    public class GridResult : ActionResult
    {
        private IEnumerable dataSource = new object[0];

        public int PageIndex { get; set; }

        public int PageCount { get; set; }

        public int TotalItemCount { get; set; }

        public void SetDataSource(IEnumerable source)
        {
            dataSource = source ?? new object[0];
        }

        /// <summary>
        /// 写出的行
        /// </summary>
        public List<Dictionary<string, object>> Rows()
        {
            return dataSource.Cast<object>().Select(Row).ToList();
        }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/json";
            response.Write(JsonConvert.SerializeObject(new { PageIndex, PageCount, TotalItemCount, Rows = Rows() }));
        }

        private static Dictionary<string, object> Row(object item)
        {
            var row = new Dictionary<string, object>();
            foreach (PropertyInfo property in item.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0))
            {
                if (IsSimple(property.PropertyType))
                {
                    row[property.Name] = property.GetValue(item);
                    continue;
                }
                var column = property.GetCustomAttribute<GridColumnAttribute>();
                if (string.IsNullOrEmpty(column?.ComplexModelInclude))
                {
                    continue;
                }
                string[] members = column.ComplexModelInclude.Split(',').Select(m => m.Trim()).ToArray();
                object value = property.GetValue(item);
                row[property.Name] = value is IEnumerable list && !(value is string)
                    ? list.Cast<object>().Select(v => Members(v, members)).ToList()
                    : (object)Members(value, members);
            }
            return row;
        }

        private static Dictionary<string, object> Members(object value, string[] members)
        {
            if (value == null)
            {
                return null;
            }
            return members.Select(m => value.GetType().GetProperty(m)).Where(p => p != null && IsSimple(p.PropertyType))
                .ToDictionary(p => p.Name, p => p.GetValue(value));
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }
    }
}
