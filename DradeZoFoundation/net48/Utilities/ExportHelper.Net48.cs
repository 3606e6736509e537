using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 导出与导入：CSV（UTF-8，Excel 可打开），第一行为列名（属性的显示名称），只含可显示的简单属性；管理页表格的模型只含表格显示的列
    /// </summary>
    public static class ExportHelper
    {
        public static FileContentResult ToExcel<T>(ModelMetadataProvider provider, IEnumerable<T> list, string name)
        {
            List<ModelMetadata> columns = Columns<T>(provider);
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(",", columns.Select(c => Quote(c.GetDisplayName()))));
            foreach (T item in list)
            {
                sb.AppendLine(string.Join(",", columns.Select(c => Quote(Format(typeof(T).GetProperty(c.PropertyName).GetValue(item))))));
            }
            byte[] data = Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(sb.ToString())).ToArray();
            return new FileContentResult(data, "text/csv") { FileDownloadName = name + DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv" };
        }

        /// <summary>
        /// 读出导出格式的文件：列按显示名称对应属性，不认识的列不读
        /// </summary>
        public static List<T> FromExcel<T>(ModelMetadataProvider provider, Stream stream) where T : new()
        {
            var columns = Columns<T>(provider).ToDictionary(c => c.GetDisplayName(), c => c);
            var result = new List<T>();
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                List<string> header = Split(reader.ReadLine() ?? string.Empty);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    if (line.Trim().Length == 0)
                    {
                        continue;
                    }
                    List<string> cells = Split(line);
                    var item = new T();
                    for (int i = 0; i < header.Count && i < cells.Count; i++)
                    {
                        if (!columns.TryGetValue(header[i], out ModelMetadata column) || cells[i].Length == 0)
                        {
                            continue;
                        }
                        var property = typeof(T).GetProperty(column.PropertyName);
                        Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        property.SetValue(item, type.IsEnum ? Enum.Parse(type, cells[i]) : Convert.ChangeType(cells[i], type));
                    }
                    result.Add(item);
                }
            }
            return result;
        }

        private static List<ModelMetadata> Columns<T>(ModelMetadataProvider provider)
        {
            List<ModelMetadata> columns = provider.GetMetadataForProperties(null, typeof(T))
                .Where(m => m.ShowForDisplay && IsSimple(m.ModelType) && typeof(T).GetProperty(m.PropertyName)?.CanWrite == true)
                .ToList();
            // 管理页表格的模型（有 [GridColumn]）只导出表格显示的列
            List<ModelMetadata> grid = columns.Where(m => typeof(T).GetProperty(m.PropertyName).GetCustomAttribute<GridColumnAttribute>()?.Hidden == false).ToList();
            return grid.Count > 0 ? grid : columns;
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        private static string Format(object value)
        {
            return value is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss") : Convert.ToString(value);
        }

        private static string Quote(string text)
        {
            text = text ?? string.Empty;
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }

        private static List<string> Split(string line)
        {
            var cells = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        cell.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    cells.Add(cell.ToString());
                    cell.Clear();
                }
                else
                {
                    cell.Append(c);
                }
            }
            cells.Add(cell.ToString());
            return cells;
        }
    }
}
