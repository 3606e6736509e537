/*
 * Admin dialog page that crops an uploaded image on the server. Page_Load keeps the ids of the
 * calling dialog and text box in public fields. The create button reads the crop box from a hidden
 * field, saves the cropped image beside the original with an "_S" suffix, and registers a startup
 * script that calls ReturnValue.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using SiteConfig = DradeZo.Framework.Components.SiteConfig;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class ImageCropper : AdminPage
    {
        public string ImageCropperDialogId;
        public string ImageTextBoxId;
        /// <summary>
        /// Upload root with a trailing slash. Its length is part of the prefix removed from
        /// SavePath to get ImageText.
        /// </summary>
        public string UploadDir = VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir);
        public string SavePath;
        public string ImageText;

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取当前数值
            ImageTextBoxId = Request["ImageTextBoxId"];
            ImageCropperDialogId = Request["ImageCropperDialogId"];
        }
        protected void BtnCreateClick(object sender, EventArgs e)
        {
            #region 获取裁剪参数
            // The hidden field holds seven values separated by "$$$": path, crop left, crop top,
            // crop width, crop height, displayed width and displayed height. Empty entries are
            // dropped, so one empty value changes the count and the crop is refused.
            string[] valueList = HdnVariables.Value.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
            if (valueList.Length != 7)
            {
                WriteErrMsg("没有足够的信息供裁剪图片！");
                return;
            }
            string filePath = Convert.ToString(valueList[0]);//图片地址
            int picWidth = DataConverter.CLng(valueList[5]);//图片宽度
            int picHeight = DataConverter.CLng(valueList[6]);//图片高度
            int pointX = DataConverter.CLng(valueList[1]);//图片左边
            int pointY = DataConverter.CLng(valueList[2]);//图片顶边
            int cutWidth = DataConverter.CLng(valueList[3]);//裁剪宽度
            int cutHeight = DataConverter.CLng(valueList[4]);//裁剪高度
            #endregion
            #region 验证图片地址
            if (!File.Exists(Server.MapPath(filePath)))
            {
                WriteErrMsg("图片地址为空，或文件不存在！");
                return;
            }
            #endregion

            // Adds "_S" to the file name, e.g. "/Files/pic.jpg" becomes "/Files/pic_S.jpg". This
            // is the same suffix HttpUploadHandler uses for thumbnails.
            SavePath = filePath.Replace(Path.GetFileNameWithoutExtension(filePath), Path.GetFileNameWithoutExtension(filePath) + "_S");
            // Removes a prefix as long as BasePath plus UploadDir, which leaves a path relative to
            // the upload root when SavePath starts with both.
            ImageText = SavePath.Remove(0, BasePath.Length + UploadDir.Length);
            ResetImg(Server.MapPath(filePath), picWidth, picHeight, pointX, pointY, cutWidth, cutHeight, Server.MapPath(SavePath));

            Page.ClientScript.RegisterStartupScript(typeof(Page), "finish", "<script type=\"text/javascript\">ReturnValue();</script>");
        }
        /// <summary>
        /// Crop values are given in the displayed image's size, so each is scaled by actual size
        /// over displayed size. Example: for an image 1600 px wide shown at 400, pointX 50 and
        /// cutWidth 100 read from source x 200 with width 400, drawn into a 100 px canvas. The
        /// output is always JPEG at the crop size.
        /// </summary>
        protected bool ResetImg(string imgFile, int picWidth, int picHeight, int pointX, int pointY, int cutWidth, int cutHeight, string savePath)
        {
            System.Drawing.Image image = System.Drawing.Image.FromFile(imgFile);//原图
            Bitmap pic = new Bitmap(cutWidth, cutHeight, System.Drawing.Imaging.PixelFormat.Format24bppRgb);//构建画布
            Graphics g = Graphics.FromImage(pic);
            g.DrawImage(image, new Rectangle(0, 0, cutWidth, cutHeight), pointX * image.Width / picWidth, pointY * image.Height / picHeight, cutWidth * image.Width / picWidth, cutHeight * image.Height / picHeight, System.Drawing.GraphicsUnit.Pixel);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            try
            {
                pic.Save(savePath, System.Drawing.Imaging.ImageFormat.Jpeg);
                return true;
            }
            catch (Exception ex)
            {
                WriteErrMsg(ex.ToString());
            }
            finally
            {
                // All three GDI objects are disposed whether or not saving succeeded.
                pic.Dispose();
                g.Dispose();
                image.Dispose();
            }
            return false;
        }
    }
}
