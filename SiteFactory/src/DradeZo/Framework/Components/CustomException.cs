using System;
using DradeZo.Framework.Components.Enumerations;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点自己抛出的异常，消息是异常类别的名称。
    /// </summary>
    [Serializable]
    public class CustomException : Exception
    {
        public CustomException(PEExceptionType exceptionType)
            : base(exceptionType.ToString())
        {
        }
    }
}
