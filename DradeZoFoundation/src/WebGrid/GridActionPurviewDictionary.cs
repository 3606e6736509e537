/*
 * Maps action names to allowed flags; keys compare ordinally ignoring case, so "Edit" and "edit"
 * are one entry.
 */
using System;
using System.Collections.Generic;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 表格一行的操作权限：操作名 → 是否允许
    /// </summary>
    public class GridActionPurviewDictionary : Dictionary<string, bool>
    {
        public GridActionPurviewDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
