using System;

namespace DradeZo.Model
{
    /// <summary>
    /// 实体类的基类：IsNull 表示实体是一条空记录。
    /// </summary>
    [Serializable]
    public abstract class Nullable
    {
        /// <summary>
        /// 获取值，该值指示当前是空对象。
        /// </summary>
        public bool IsNull { get; protected set; }
    }
}
