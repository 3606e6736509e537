/*
 * A marker attribute for properties, with no data or behaviour of its own.
 */
using System;

namespace DradeZo.Modules.ContentManage.Business
{
    [AttributeUsage(AttributeTargets.Property)]
    public class BatchReplacementFieldAttribute : Attribute
    {

    }
}
