/*
 * Builds an in-memory DataTable of string columns, from model properties or from dictionary rows,
 * and turns it into an xlsx download with ClosedXML. Both ToExcel overloads end in
 * DataTableToExcel, which converts its own failures into a 500 response; errors while the table is
 * being filled are not caught.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using ClosedXML.Excel;
using DradeZo.Foundation.Logging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 导出为 Excel（xlsx）文件
    /// </summary>
    public static class ExportHelper
    {
        private const string ExcelContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";

        /// <summary>
        /// 列表导出：列为模型的简单属性，标题取元数据的显示名称
        /// </summary>
        public static ActionResult ToExcel<T>(ILogger logger, IModelMetadataProvider metadataProvider, IEnumerable<T> list, string name)
        {
            // Only properties marked for display whose type is simple become columns.
            var properties = metadataProvider.GetMetadataForType(typeof(T)).Properties
                .Where(p => p.ShowForDisplay && IsSimple(p.ModelType))
                .ToList();
            var table = new DataTable(name);
            foreach (var property in properties)
            {
                // Two properties with the same title make Columns.Add throw
                // DuplicateNameException.
                table.Columns.Add(property.DisplayName ?? property.PropertyName, typeof(string));
            }
            foreach (var item in list ?? Enumerable.Empty<T>())
            {
                // A null property value becomes an empty string.
                table.Rows.Add(properties.Select(p => (object)Convert.ToString(p.PropertyGetter(item))).ToArray());
            }
            return DataTableToExcel(logger, table, name);
        }

        /// <summary>
        /// 字典行导出：columns 的每项有 Name（行中的键）与 DisplayName（列标题）
        /// </summary>
        public static ActionResult ToExcel(ILogger logger, IModelMetadataProvider metadataProvider, List<Dictionary<string, object>> rows, List<Dictionary<string, string>> columns, string name)
        {
            var table = new DataTable(name);
            foreach (var column in columns)
            {
                // Every column dictionary needs DisplayName and Name keys, or the indexer throws
                // KeyNotFoundException.
                table.Columns.Add(column["DisplayName"], typeof(string));
            }
            foreach (var row in rows ?? new List<Dictionary<string, object>>())
            {
                // A row without a column's key gets an empty cell.
                table.Rows.Add(columns.Select(c => (object)(row.TryGetValue(c["Name"], out var value) ? Convert.ToString(value) : string.Empty)).ToArray());
            }
            return DataTableToExcel(logger, table, name);
        }

        /// <summary>
        /// 表格导出，文件名为 name.xlsx
        /// </summary>
        public static ActionResult DataTableToExcel(ILogger logger, DataTable table, string name)
        {
            try
            {
                using var workbook = new XLWorkbook();
                // Removes the characters Excel forbids in sheet names and keeps at most 31
                // characters; example: Sales/Q1 becomes SalesQ1.
                var sheetName = string.IsNullOrWhiteSpace(name) ? "Sheet1" : new string(name.Where(c => "[]:*?/\\".IndexOf(c) < 0).Take(31).ToArray());
                workbook.Worksheets.Add(table, sheetName);
                using var stream = new MemoryStream();
                workbook.SaveAs(stream);
                // Example: name Orders gives Orders.xlsx; a null name gives export.xlsx.
                return new FileContentResult(stream.ToArray(), ExcelContentType) { FileDownloadName = (name ?? "export") + ".xlsx" };
            }
            catch (Exception ex)
            {
                logger.AddFileLog(ex, "导出 Excel 失败：" + name);
                // The client gets status 500 with the exception message as text.
                return new ContentResult { StatusCode = (int)HttpStatusCode.InternalServerError, Content = "导出失败：" + ex.Message };
            }
        }

        private static bool IsSimple(Type type)
        {
            // Unwraps Nullable so int? and DateTime? count as simple.
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid);
        }
    }
}
