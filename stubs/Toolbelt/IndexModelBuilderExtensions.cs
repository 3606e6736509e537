// Stand-in for Toolbelt.EntityFrameworkCore.IndexAttribute (not served by the registry here): the model-builder call.
using System.Linq;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace Toolbelt.ComponentModel.DataAnnotations
{
    public static class IndexModelBuilderExtensions
    {
        /// <summary>
        /// Adds an index for every [IndexColumn] of the model's entity types: one per unnamed attribute, one per name
        /// for the named ones, their columns in the attributes' order.
        /// </summary>
        public static void BuildIndexesFromAnnotations(this ModelBuilder modelBuilder)
        {
            foreach (var entityType in modelBuilder.Model.GetEntityTypes().Where(e => e.ClrType != null && !e.IsOwned()).ToList())
            {
                var columns = entityType.ClrType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => entityType.FindProperty(p.Name) != null)
                    .SelectMany(p => p.GetCustomAttributes<IndexColumnAttribute>(true).Select(a => (Property: p.Name, Attribute: a)))
                    .ToList();
                if (columns.Count == 0)
                {
                    // An entity type found only by convention stays so: a later configuration may still make it a property.
                    continue;
                }
                var builder = modelBuilder.Entity(entityType.ClrType);
                foreach (var column in columns.Where(c => string.IsNullOrEmpty(c.Attribute.Name)))
                {
                    builder.HasIndex(column.Property).IsUnique(column.Attribute.IsUnique);
                }
                foreach (var named in columns.Where(c => !string.IsNullOrEmpty(c.Attribute.Name)).GroupBy(c => c.Attribute.Name))
                {
                    var properties = named.OrderBy(c => c.Attribute.Order).Select(c => c.Property).ToArray();
                    builder.HasIndex(properties, named.Key).IsUnique(named.Any(c => c.Attribute.IsUnique));
                }
            }
        }
    }
}
