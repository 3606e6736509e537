/*
 * Reads the Name given by a DisplayAttribute on an enum member, and returns an empty string when
 * the member has no such attribute.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace DradeZo.Modules.ContentManage.Business
{
    public static class ContentManageEnumHelper
    {
        public static string GetEnumDisplayValue(Enum enumValue)
        {
            // ToString yields the member's name, which is used to find the matching public static
            // field whose attributes hold the display text.
            FieldInfo fi = enumValue.GetType().GetField(enumValue.ToString());
            object attribute = fi.GetCustomAttributes(typeof(DisplayAttribute), false).FirstOrDefault();
            if (attribute != null)
            {
                var display = attribute as DisplayAttribute;
                // This is null when the attribute sets no Name.
                return display.Name;
            }
            return string.Empty;
        }
    }

}
