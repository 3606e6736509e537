using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Logging;
using DradeZo.Framework.Components.SmtpMail;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>DradeZo.Framework.Components: the site's settings files, its cache, mail, watermark and log.</summary>
    public class FrameworkComponentsTests
    {
        [Fact]
        public void SiteConfigReadsTheShippedFilesAndUpdateConfigWritesThemBack()
        {
            using (var site = new SiteCopy())
            {
                InSite inSite = site.Create();
                Assert.Equal(new[] { "Admin", "http://127.0.0.1:8080", "Template/标签库", "UploadFiles" }, inSite.ReadSettings());

                inSite.UpdateUploadDirAndOrderFormat("Files", "<b>{$OrderNum}</b>");
                Assert.Contains("<UploadDir>Files</UploadDir>", File.ReadAllText(Path.Combine(site.Root, "Config", "UploadFilesConfig.config")));
                Assert.Contains("<![CDATA[<b>{$OrderNum}</b>]]>", File.ReadAllText(Path.Combine(site.Root, "Config", "ShopConfig.config")));
                // SiteOption.UploadDir reads the upload settings, so the pages that still read it see the change.
                Assert.Equal(new[] { "Files", "Files", "<b>{$OrderNum}</b>" }, inSite.ReadUploadDirsAndOrderFormat());
            }
        }

        [Fact]
        public void MailGoesToTheConfiguredServer_AndFailsWhenNoneListens()
        {
            using (var site = new SiteCopy())
            {
                InSite inSite = site.Create();
                using (var server = new MailServer())
                {
                    Assert.Equal(MailState.Success, inSite.SendMail());
                    string mail = server.Mails().Single();
                    Assert.Contains("X-RcptTo: user@localhost", mail);
                    Assert.Contains("Subject: s", mail);
                    Assert.Equal("b", server.LastBodyTo("user@localhost").Trim());
                }
                Assert.Equal(MailState.Failed, inSite.SendMail());
            }
        }

        [Fact]
        public void ImageWaterMarkIsDrawnAtItsPositionIntoTheUploadedFile()
        {
            using (var site = new SiteCopy())
            {
                File.WriteAllText(Path.Combine(site.Root, "Config", "WaterMarkConfig.config"),
                    "<WaterMarkConfig><WaterMarkType>2</WaterMarkType><WaterMarkImageInfo><ImagePath>mark.png</ImagePath>" +
                    "<WaterMarkPosition>9</WaterMarkPosition><WaterMarkPositionX>1</WaterMarkPositionX><WaterMarkPositionY>1</WaterMarkPositionY>" +
                    "</WaterMarkImageInfo></WaterMarkConfig>");
                SavePng(Path.Combine(site.Root, "mark.png"), 4, Color.Red);
                Directory.CreateDirectory(Path.Combine(site.Root, "UploadFiles", "Shop"));
                string photo = Path.Combine(site.Root, "UploadFiles", "Shop", "a.png");
                SavePng(photo, 20, Color.White);

                site.Create().AddWaterMark("Shop/a.png");
                using (var marked = new Bitmap(photo))
                {
                    Assert.Equal(Color.Red.ToArgb(), marked.GetPixel(18, 18).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), marked.GetPixel(19, 19).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), marked.GetPixel(10, 10).ToArgb());
                }
            }
        }

        [Fact]
        public void ThumbnailFitsWithinTheConfiguredWidthAndHeightKeepingItsShape()
        {
            using (var site = new SiteCopy())
            {
                File.WriteAllText(Path.Combine(site.Root, "Config", "ThumbsConfig.config"),
                    "<ThumbsConfig><ThumbsWidth>10</ThumbsWidth><ThumbsHeight>5</ThumbsHeight></ThumbsConfig>");
                Directory.CreateDirectory(Path.Combine(site.Root, "UploadFiles", "Shop"));
                SavePng(Path.Combine(site.Root, "UploadFiles", "Shop", "a.png"), 40, Color.White);

                Assert.Equal("Shop/a_S.png", site.Create().MakeThumb("Shop/a.png", "Shop/a_S.png"));
                using (var thumb = new Bitmap(Path.Combine(site.Root, "UploadFiles", "Shop", "a_S.png")))
                {
                    Assert.Equal(new Size(5, 5), thumb.Size);
                }
            }
        }

        [Fact]
        public void LogAddsOneLinePerEntryToTheSiteLog()
        {
            using (var site = new SiteCopy())
            {
                Directory.CreateDirectory(Path.Combine(site.Root, "App_Data"));
                site.Create().AddLog("重建标题索引错误", "first\r\nsecond");
                string[] lines = File.ReadAllLines(Path.Combine(site.Root, "App_Data", "Log.txt"));
                Assert.Single(lines);
                Assert.Contains("Application\tHigh\t重建标题索引错误\tfirst  second", lines[0]);
            }
        }

        private static void SavePng(string path, int size, Color color)
        {
            using (var bitmap = new Bitmap(size, size))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(color);
                bitmap.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>A web root of its own (a copy of the shipped Config folder) with an AppDomain based on it, as the site is.</summary>
        private sealed class SiteCopy : IDisposable
        {
            public readonly string Root = Path.Combine(Path.GetTempPath(), "site-" + Guid.NewGuid().ToString("N"));
            private readonly AppDomain m_Domain;

            public SiteCopy()
            {
                string webRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "DradeZoSiteFactoryWebSite", "src");
                Directory.CreateDirectory(Path.Combine(Root, "Config"));
                foreach (string file in Directory.GetFiles(Path.Combine(webRoot, "Config")))
                {
                    File.Copy(file, Path.Combine(Root, "Config", Path.GetFileName(file)));
                }
                m_Domain = AppDomain.CreateDomain(Root, null, new AppDomainSetup { ApplicationBase = Root });
            }

            public InSite Create()
            {
                return (InSite)m_Domain.CreateInstanceFromAndUnwrap(typeof(InSite).Assembly.Location, typeof(InSite).FullName);
            }

            public void Dispose()
            {
                AppDomain.Unload(m_Domain);
                Directory.Delete(Root, true);
            }
        }
    }

    /// <summary>Runs in the AppDomain of a SiteCopy.</summary>
    public class InSite : MarshalByRefObject
    {
        public string[] ReadSettings()
        {
            return new[] { SiteConfig.SiteOption.ManageDir, SiteConfig.SiteInfo.SiteUrl, SiteConfig.SiteOption.LabelDir, SiteConfig.SiteOption.UploadDir };
        }

        public void UpdateUploadDirAndOrderFormat(string uploadDir, string orderFormat)
        {
            UploadFilesConfig upload = SiteConfig.UploadFilesConfig;
            upload.UploadDir = uploadDir;
            SiteConfig.UpdateConfig(upload);
            ShopConfig shop = SiteConfig.ShopConfig;
            shop.OrderFormat = (CDATA)orderFormat;
            SiteConfig.UpdateConfig(shop);
        }

        public string[] ReadUploadDirsAndOrderFormat()
        {
            return new[] { SiteConfig.UploadFilesConfig.UploadDir, SiteConfig.SiteOption.UploadDir, (string)SiteConfig.ShopConfig.OrderFormat };
        }

        public MailState SendMail()
        {
            var sender = new SmtpMailSender { FromName = "site", Subject = "s", MailBody = "b" };
            sender.MailToAddressList.Add(new System.Net.Mail.MailAddress("user@localhost"));
            return sender.Send();
        }

        public void AddWaterMark(string path)
        {
            WaterMark.AddWaterMark(path);
        }

        public string MakeThumb(string original, string thumb)
        {
            return DradeZo.Framework.Common.Thumbs.GetThumbsPath(original, thumb);
        }

        public void AddLog(string title, string message)
        {
            LogFactory.CreateLog().Add(new LogInfo { Category = LogCategory.Application, Priority = LogPriority.High, Title = title, Message = message, Timestamp = DateTime.Now });
        }
    }
}
