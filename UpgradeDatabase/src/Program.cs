using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 数据库升级程序：把旧数据库（Source）升级到新网站的数据库（Target），按步骤的数据交接顺序逐表升级，
    /// 显示每一步的进度，最后写出升级日志。设置取自 App.config，命令行的“名称=值”可以覆盖其中任一项：
    /// Source、Target（连接字符串）、SourceProvider、TargetProvider、OldDataBaseVersion、Website（新网站的目录）。
    /// </summary>
    public static class Program
    {
        private static AbstractTable s_Current;

        public static int Main(string[] args)
        {
            // 升级语句中的日期和数字按固定格式书写，与区域设置无关。
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Dictionary<string, string> settings = ReadSettings(args);
            string website = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings["Website"]);
            AppDomain.CurrentDomain.SetData("WebsitePath", Path.GetFullPath(website));

            DbProviderFactory sourceFactory;
            DbProviderFactory targetFactory;
            try
            {
                sourceFactory = DbProviderFactories.GetFactory(settings["SourceProvider"]);
                targetFactory = DbProviderFactories.GetFactory(settings["TargetProvider"]);
                TestConnection(sourceFactory, settings["Source"], "旧数据库");
                TestConnection(targetFactory, settings["Target"], "新数据库");
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }

            Console.CancelKeyPress += delegate(object sender, ConsoleCancelEventArgs e)
            {
                // 当前步骤在下一条记录之前停止。
                e.Cancel = true;
                if (s_Current != null)
                {
                    s_Current.CancelUpgrade = true;
                }
            };

            StringBuilder log = new StringBuilder();
            log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /*******************************************开始升级数据库*****************************************/\r\n");
            IList<AbstractTable> steps = CreateSteps();
            int result = 0;
            for (int i = 0; i < steps.Count; i++)
            {
                AbstractTable step = steps[i];
                step.ConnSource = CreateConnection(sourceFactory, settings["Source"]);
                step.ConnSourceTemp = CreateConnection(sourceFactory, settings["Source"]);
                step.ConnTarget = CreateConnection(targetFactory, settings["Target"]);
                step.SourceProvider = settings["SourceProvider"];
                step.TargetProvider = settings["TargetProvider"];
                step.OldDataBaseVersion = settings["OldDataBaseVersion"];
                step.LogMessage = log;
                s_Current = step;
                string name = "[" + (i + 1) + "/" + steps.Count + "] " + step.GetType().Name + " → " + step.NewTableName;
                try
                {
                    int total = step.NumberToUpgrade;
                    int done = 0;
                    step.RecordInserted += delegate { done++; };
                    Console.Write(name + " ... ");
                    bool upgraded = step.Upgrade();
                    Console.WriteLine(done + "/" + total);
                    if (step.CancelUpgrade)
                    {
                        Console.Error.WriteLine("升级已取消。");
                        log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 升级已取消\r\n");
                        result = 2;
                        break;
                    }
                    if (!upgraded)
                    {
                        log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + step.GetType().Name + " 没有升级\r\n");
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine();
                    Console.Error.WriteLine("升级失败：" + name + "：" + ex.Message);
                    log.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 升级失败：" + step.GetType().Name + "：" + ex + "\r\n");
                    result = 1;
                    break;
                }
                finally
                {
                    step.ConnSource.Dispose();
                    step.ConnSourceTemp.Dispose();
                    step.ConnTarget.Dispose();
                }
            }

            string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeLog.txt");
            File.WriteAllText(logFile, log.ToString(), Encoding.UTF8);
            Console.WriteLine("升级日志：" + logFile);
            return result;
        }

        /// <summary>
        /// 升级步骤，按数据交接的顺序：节点（ClassMaxId、ChannelRootIdDic）→ 模型（ChannelModelRelationList_Key、
        /// RedirectLinkModelId）→ 关键字（它先清空 PE_Keywords，内容再添加关键字）→ 内容 → 赠品
        /// （ProductRelationPresent_Key）→ 商品（ProductIdTable_Key）→ 专题分类（MaxSpecialCategoryID）→ 专题 → 评论
        /// （保留旧评论ID）→ 留言类别（GuestKindIdToNodeId）→ 留言（回复的评论ID接在评论之后）→ 其它表 → 会员 → 商城，
        /// 最后清除临时资源（它把 ItemID 改为 GeneralID，此后不能再按旧 ID 查找内容）。
        /// </summary>
        private static IList<AbstractTable> CreateSteps()
        {
            return new AbstractTable[]
            {
                new ConfigTable(),
                new ChannelTable(),
                new ClassTable(),
                new ChannelFieldToModelTable(),
                new KeywordsTable(),
                new ArticleTable(),
                new PhotoTable(),
                new PresentTable(),
                new ProductTable(),
                new SpecialCategoryTable(),
                new SpecialsTable(),
                new SpecialInfosTable(),
                new CommentTable(),
                new GuestBookNode(),
                new GuestBookTable(),
                new AnnounceTable(),
                new SourceTable(),
                new KeyLinkTable(),
                new DictionaryTable(),
                new DownServerTable(),
                new AdZoneTable(),
                new AdvertisementTable(),
                new ZoneAdvertisementTable(),
                new UsersTable(),
                new AdminTable(),
                new FriendTable(),
                new ContacterTable(),
                new AddressTable(),
                new ClientTable(),
                new ServiceItemTable(),
                new PaymentTypeTable(),
                new PayPlatformTable(),
                new BankTable(),
                new DeliverChargeTable(),
                new OrdersTable(),
                new OrderItemTable(),
                new InvoiceItemTable(),
                new TransferLogTable(),
                new PresentProjectTable(),
                new ShoppingCartsTable(),
                new CourierTable(),
                new DeliverItemTable(),
                new DeliverItemOneTable(),
                new DeliverItemDetailsTable(),
                new RegionTable(),
                new ProducerTable(),
                new TrademarkTable(),
                new RemoveTempResources()
            };
        }

        /// <summary>
        /// App.config 的连接字符串 Source、Target 及其提供程序和 appSettings，再由命令行的“名称=值”覆盖。
        /// </summary>
        private static Dictionary<string, string> ReadSettings(string[] args)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string name in new string[] { "Source", "Target" })
            {
                ConnectionStringSettings connection = ConfigurationManager.ConnectionStrings[name];
                settings[name] = connection == null ? "" : connection.ConnectionString;
                settings[name + "Provider"] = connection == null ? "System.Data.SqlClient" : connection.ProviderName;
            }
            foreach (string key in ConfigurationManager.AppSettings.AllKeys)
            {
                settings[key] = ConfigurationManager.AppSettings[key];
            }
            foreach (string arg in args)
            {
                int index = arg.IndexOf('=');
                if (index > 0)
                {
                    settings[arg.Substring(0, index)] = arg.Substring(index + 1);
                }
            }
            return settings;
        }

        private static DbConnection CreateConnection(DbProviderFactory factory, string connectionString)
        {
            DbConnection connection = factory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        private static void TestConnection(DbProviderFactory factory, string connectionString, string name)
        {
            try
            {
                using (DbConnection connection = CreateConnection(factory, connectionString))
                {
                    connection.Open();
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("无法连接" + name + "（" + connectionString + "）：" + ex.Message, ex);
            }
        }
    }
}
