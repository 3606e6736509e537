/*
 * Holds the guest posting settings as a serializable object whose IsNull flag, set only through
 * the bool constructor, marks an empty placeholder; the integer mode properties start at zero.
 */
using System;

namespace DradeZo.Components
{
    /// <summary>
    /// 游客发布配置类
    /// </summary>
    [System.Serializable]
   public class GuestConfig
    {
        static GuestConfig()
        {
            DradeZoSecurity.Startup();
        }
        
       public GuestConfig()
       {

       }

       public GuestConfig(bool value)
       {
           // IsNull has a private setter, so this constructor is the only place it can be set.
           this.IsNull = value;
       }

       /// <summary>
       /// 获取值，该值指示当前是空对象。
       /// </summary>
       public bool IsNull {get;private set;}

       /// <summary>
       /// 获取值，该值指示发布主题审核规则（根据角色组，0不审核、1需要审核）
       /// </summary>
       public int TopicMode { get; set; }

       public int ReplyMode { get; set; }

       public int AuditingMode { get; set; }

       public int FilterMode { get; set; }


    }
}
