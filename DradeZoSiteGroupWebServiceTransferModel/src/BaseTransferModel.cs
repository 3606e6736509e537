using System.Reflection;

namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 传输模型的基类
    /// </summary>
    public abstract class BaseTransferModel
    {
        /// <summary>
        /// 从实体对象复制同名、同类型的可读写属性的值
        /// </summary>
        /// <param name="instance">实体对象</param>
        public void GetValueFromInstance(object instance)
        {
            if (instance == null)
            {
                return;
            }
            foreach (PropertyInfo property in this.GetType().GetProperties())
            {
                PropertyInfo source = instance.GetType().GetProperty(property.Name);
                if (source != null && source.CanRead && property.CanWrite && property.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    property.SetValue(this, source.GetValue(instance, null), null);
                }
            }
        }
    }
}
