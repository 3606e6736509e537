using DradeZo.IDal.Contents;

namespace DradeZo.DalFactory
{
    /// <summary>
    /// 数据访问层工厂：创建签收（DradeZoContents）的 SQL Server 数据访问类的实例
    /// </summary>
    public static class DataAccess
    {
        /// <summary>
        /// 生成需签收内容数据层的实例化对象
        /// </summary>
        public static ISigninContent CreateSigninContent()
        {
            return new SqlServerDal.Contents.SigninContent();
        }

        /// <summary>
        /// 生成签收记录数据层的实例化对象
        /// </summary>
        public static ISigninLog CreateSigninLog()
        {
            return new SqlServerDal.Contents.SigninLog();
        }
    }
}
