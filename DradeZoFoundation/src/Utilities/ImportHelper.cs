/*
 * Imports rows of T from the first sheet of an Excel workbook. The sheet becomes a DataTable of
 * strings, and its headers are checked against T's writable simple properties. Each row then
 * becomes a new T, with text parsed to the property types, and each model is validated through MVC
 * model state. The JsonNetResult helpers wrap each outcome for the client. ValidateDataTable has
 * to run before DataTableToModels: the conversion quietly skips unknown columns and throws on text
 * it can't parse.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using ClosedXML.Excel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 从 Excel 导入数据：第一行为列标题（字段的显示名称或属性名），其后每行一条数据
    /// </summary>
    public static class ImportHelper<T> where T : class, new()
    {
        /// <summary>
        /// Built once per closed type T. Each writable simple property can be found by its name and
        /// by its display name, ignoring case. When two properties claim the same key, the first in
        /// reflection order wins. For example, property Title with display name Heading gives the
        /// keys Title and Heading, so a header "title" also matches.
        /// </summary>
        private static readonly Dictionary<string, PropertyInfo> Columns = typeof(T).GetProperties()
            .Where(p => p.CanWrite && IsSimple(p.PropertyType))
            .SelectMany(p => new[] { p.Name, DisplayName(p) }.Where(n => !string.IsNullOrEmpty(n)).Distinct().Select(n => (n, p)))
            .GroupBy(x => x.n, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.First().p, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 读取上传目录中的 Excel 文件（第一个工作表）
        /// </summary>
        public static DataTable ExcelToDataTable(string filePath, PathHelper pathHelper)
        {
            var table = new DataTable();
            // The workbook is opened from the physical path that ServerHelper.HttpContextMapPath
            // makes from filePath. Worksheet(1) is the first sheet, because ClosedXML counts from
            // 1.
            using var workbook = new XLWorkbook(ServerHelper.HttpContextMapPath(filePath));
            var sheet = workbook.Worksheet(1);
            var range = sheet.RangeUsed();
            // RangeUsed is null for an empty sheet. That case returns a table with no columns and
            // no rows, which ValidateDataTable then reports as having no data.
            if (range == null) return table;
            foreach (var cell in range.FirstRow().Cells())
            {
                // Headers are trimmed. Two equal header names make Columns.Add throw, because
                // DataTable column names must be unique.
                table.Columns.Add(cell.GetString().Trim(), typeof(string));
            }
            foreach (var row in range.RowsUsed().Skip(1))
            {
                // Row 1 of the used range is the header, so it is skipped; blank rows inside the
                // range are skipped too. Each row reads exactly as many cells as there are
                // headers, starting at the range's first column. Cells past the last header are
                // dropped, and empty cells become empty strings.
                table.Rows.Add(row.Cells(1, table.Columns.Count).Select(c => (object)c.GetString()).ToArray());
            }
            return table;
        }

        /// <summary>
        /// 检查列标题：每列须为模型的字段或可选的扩展字段；没有数据行也是错误
        /// </summary>
        public static List<object> ValidateDataTable(DataTable dt, List<string> extendFieldValues)
        {
            var errors = new List<object>();
            foreach (DataColumn column in dt.Columns)
            {
                // A column passes if it matches a property name or display name, ignoring case, or
                // if extendFieldValues contains it exactly. A null extend list accepts no extra
                // columns.
                if (!Columns.ContainsKey(column.ColumnName) && !(extendFieldValues?.Contains(column.ColumnName) ?? false))
                {
                    // Row 1 is the header row on the sheet.
                    errors.Add(new { Row = 1, Column = column.ColumnName, Message = "列“" + column.ColumnName + "”不是可导入的字段" });
                }
            }
            if (dt.Rows.Count == 0)
            {
                // Row 0 marks an error that belongs to no single row.
                errors.Add(new { Row = 0, Column = string.Empty, Message = "没有可导入的数据" });
            }
            return errors;
        }

        /// <summary>
        /// 每行转为一个模型，字段值按属性类型转换；模型没有的列忽略
        /// </summary>
        public static IEnumerable<T> DataTableToModels(DataTable dt)
        {
            var models = new List<T>();
            foreach (DataRow row in dt.Rows)
            {
                var model = new T();
                foreach (DataColumn column in dt.Columns)
                {
                    // Columns not mapped to a property, such as extension fields, are ignored
                    // here.
                    if (!Columns.TryGetValue(column.ColumnName, out var property)) continue;
                    var text = Convert.ToString(row[column]);
                    // An empty cell leaves the property at the default it has after new T().
                    if (string.IsNullOrEmpty(text)) continue;
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Nullable types are set through their underlying type. Enums accept a name,
                    // in any case, or numeric text. Other types go through Convert.ChangeType with
                    // the current culture, so "3.5" for an int property throws and ends the whole
                    // conversion.
                    property.SetValue(model, type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type));
                }
                models.Add(model);
            }
            return models;
        }

        /// <summary>
        /// 逐条验证模型，返回错误（第几条数据及错误说明）
        /// </summary>
        public static List<object> Validate(IEnumerable<T> models, Func<object, bool> tryValidateModel, ModelStateDictionary modelState)
        {
            var errors = new List<object>();
            var index = 0;
            foreach (var model in models)
            {
                index++;
                // Clearing before each model stops the previous model's errors from being reported
                // again. The clear after the loop leaves model state empty for the caller.
                modelState.Clear();
                if (!tryValidateModel(model))
                {
                    // Row is index + 1 because model n sits on sheet row n + 1, under the header:
                    // the first model reports Row 2. Several messages for one key are joined into
                    // one text.
                    errors.AddRange(modelState.Where(e => e.Value.Errors.Count > 0)
                        .Select(e => (object)new { Row = index + 1, Column = e.Key, Message = string.Join("；", e.Value.Errors.Select(x => x.ErrorMessage)) }));
                }
            }
            modelState.Clear();
            return errors;
        }

        /// <summary>
        /// Success false plus the error list lets the client show each row and column message. The
        /// message says nothing was imported.
        /// </summary>
        public static JsonNetResult GetValidFailedResult(List<object> errorList)
        {
            return new JsonNetResult { Data = new { Success = false, Message = "数据验证失败，没有导入！", Errors = errorList } };
        }

        public static JsonNetResult GetImportFailedResult(int saveCount, Exception ex)
        {
            return new JsonNetResult { Data = new { Success = false, Message = "导入失败：" + ex.Message, SaveCount = saveCount } };
        }

        public static JsonNetResult GetImportSuccessResult(int saveCount)
        {
            return new JsonNetResult { Data = new { Success = true, Message = "成功导入" + saveCount + "条数据！", SaveCount = saveCount } };
        }

        private static string DisplayName(PropertyInfo property)
        {
            // Precedence: first the non-empty DisplayName of any BaseAttribute, then
            // DisplayAttribute.GetName(), then DisplayNameAttribute. Null when none is found.
            return property.GetCustomAttributes<BaseAttribute>().Select(a => a.DisplayName).FirstOrDefault(n => !string.IsNullOrEmpty(n))
                ?? property.GetCustomAttribute<DisplayAttribute>()?.GetName()
                ?? property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName;
        }

        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Nullable types are unwrapped first. Properties of other types, such as Guid or
            // classes, never become importable columns.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }
    }
}
