// Stand-in for Toolbelt.EntityFrameworkCore.IndexAttribute (not served by the registry here): the attribute.
using System;

namespace Toolbelt.ComponentModel.DataAnnotations.Schema.V5
{
    /// <summary>
    /// Puts the property into an index. Without a name the property gets an index of its own; properties that
    /// share a name form one index, ordered by <see cref="Order"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class IndexColumnAttribute : Attribute
    {
        public IndexColumnAttribute()
        {
        }

        public IndexColumnAttribute(string name, int order = 0)
        {
            Name = name;
            Order = order;
        }

        public string Name { get; set; }

        public int Order { get; set; }

        public bool IsUnique { get; set; }
    }
}
