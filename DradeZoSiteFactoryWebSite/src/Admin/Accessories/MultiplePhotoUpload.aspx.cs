/*
 * Handles a form of ten file slots. Each posted image is checked, saved under the upload
 * directory, recorded as an attachment and given a "_S" thumbnail, with an optional watermark; the
 * results go to the parent window through generated script. Page_Load reads the node, model and
 * field from session or request, then sets the size limit, allowed extensions, watermark flag and
 * naming pattern that BtnUpload_Click depends on. FileSavePath also sets m_ShowPath, which the
 * attachment record, thumbnail and script calls all use as their path prefix.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
	public class MultiplePhotoUpload : AdminPage
	{
		#region 所要用到的变量
		/// <summary>
		/// Path prefix filled only by FileSavePath; when no node is loaded or uploads are disabled
		/// it stays unset and the recorded paths start at the file name.
		/// </summary>
		private string m_ShowPath;
		private int m_NodeId=0;
		private int m_ModelId=0;
		private string m_FileExtArr;
        private NodeInfo m_NodeInfo = null;
        private ModelInfo m_ModelInfo = null;
		private string m_FieldName;
		private bool m_Watermark=false;
		
		private string m_FileName;  //上传文件自定义命名规则
		/// <summary>
		/// Limit in KB, compared against bytes as m_PhotoSize*1024, so 200 allows up to 204800
		/// bytes; at 0 every non-empty file is rejected.
		/// </summary>
		private int m_PhotoSize;
		#endregion

		/// <summary>
		/// BtnUpload_Click finds the slots as "FileUpload" + 0..9, so these names must keep that
		/// pattern.
		/// </summary>
		protected HtmlForm form1;
		protected System.Web.UI.WebControls.FileUpload FileUpload0;
		protected System.Web.UI.WebControls.FileUpload FileUpload1;
		protected System.Web.UI.WebControls.FileUpload FileUpload2;
		protected System.Web.UI.WebControls.FileUpload FileUpload3;
		protected System.Web.UI.WebControls.FileUpload FileUpload4;
		protected System.Web.UI.WebControls.FileUpload FileUpload5;
		protected System.Web.UI.WebControls.FileUpload FileUpload6;
		protected System.Web.UI.WebControls.FileUpload FileUpload7;
		protected System.Web.UI.WebControls.FileUpload FileUpload8;
		protected System.Web.UI.WebControls.FileUpload FileUpload9;
		protected Button BtnUpload;
		protected Label LblMessage;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			 
			// Without an authenticated admin or user, setup stops here and every field keeps its default.
			if (!PEContext.Current.Admin.Identity.IsAuthenticated && !PEContext.Current.User.Identity.IsAuthenticated) 
			{
				return;
			}

			//执行操作
			if (Session["DradeZo:NodeId"] != null)
			{
				// A node id in session takes precedence over the NodeId query value.
				m_NodeId=(int)Session["DradeZo:NodeId"];
			}
			else
			{
				m_NodeId=DataConverter.CLng(Request["NodeId"]);
			}
			m_ModelId=DataConverter.CLng(Request["ModelId"]);
			m_FieldName=RequestString("FieldName");

			if (m_NodeId>0) 
			{
                m_NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
			}
			if (m_ModelId>0) 
			{
                m_ModelInfo = ModelManager.GetModelInfoById(m_ModelId);
			}

			if (m_ModelInfo != null && !string.IsNullOrEmpty(m_FieldName))
			{
				 
                FieldInfo modelField = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                // Settings are positional: 0 is the size in KB, 1 the "|"-separated extensions, 2
                // the watermark flag and 3 the naming pattern; the later two are read only when
                // present.
                Collection<string> settingArray = modelField.Settings;
				m_PhotoSize=DataConverter.CLng(settingArray[0]);
				m_FileExtArr=settingArray[1];
				if (settingArray.Count >= 3) m_Watermark=DataConverter.CBoolean(settingArray[2]);
				if (settingArray.Count > 3) m_FileName = settingArray[3];

			}
			else
			{
				// Without a model field, only the site-wide naming pattern applies and the size
				// limit stays 0.
				m_FileName=SiteConfig.UploadFilesConfig.UploadFileName;
			}

			if (string.IsNullOrEmpty(m_FileExtArr))
			{
				m_FileExtArr="gif|png|jpeg|jpg|gif|bmp";
			}


		}

		#region 自定义函数
		private bool CheckFilePostfix(string fileExtension)
		{
			
			// Matches case-insensitively against the "|"-separated list, so "JPG" passes when
			// "jpg" is listed.
			return StringHelper.FoundCharInArr(m_FileExtArr.ToLower(),fileExtension.ToLower(),"|");
	
		}

		private string FileSavePath(string fileName)
		{
			var returnValue="";
            if ((m_NodeInfo != null) && SiteConfig.UploadFilesConfig.EnableUploadFiles) 
			{
                // Returns the node-specific subfolder relative to UploadDir and stores it for
                // display paths.
                returnValue = Nodes.UploadPathParse(m_NodeInfo, fileName);
				m_ShowPath=returnValue;
			}
			return returnValue;
		}

		

		#endregion

		protected void BtnUpload_Click(object sender, System.EventArgs e)
		{

			if (!SiteConfig.UploadFilesConfig.EnableUploadFiles)
			{
				LblMessage.Text="权限错误：你当前的网站没有开启上传功能，请检查你的网站配置。";
				return;
			}

            string returnJSFunction = RequestString("ReturnJSFunction");
			int thumbIndex=DataConverter.CLng(Request.Form["ThumbIndex"]);

			// The name is spliced unquoted into script as a function prefix, so anything that is
			// not a plain identifier falls back to the default.
			if(string.IsNullOrEmpty(returnJSFunction) || !Regex.IsMatch(returnJSFunction, @"^[A-Za-z_$][\w$]*$"))
			{
				returnJSFunction="DealwithUpload";
			}
			StringBuilder js=new StringBuilder();
			js.Append("<script language=\"javascript\" type=\"text/javascript\">");
			int sNum=0;
			var sb=new StringBuilder();

			// Non-admin users are capped at their group's upload size, e.g. a field limit of 500
			// KB with a group limit of 300 KB gives 300.
			if (! PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                int groupUploadSize = PEContext.Current.User.UserInfo.UserPurview.UploadSize;
				if (m_PhotoSize>groupUploadSize)
				{
					m_PhotoSize=groupUploadSize;
				}
			}

			for( int i=0;i<10;i++)
			{
				sNum++;
                var fileUpload = (System.Web.UI.WebControls.FileUpload)FindControl("FileUpload" + i);
				if(fileUpload.HasFile)
				{
					string fileExtension=Path.GetExtension(fileUpload.FileName).ToLower();
					// The dot is stripped because the allowed list holds bare extensions such as
					// "png".
					if(!CheckFilePostfix(fileExtension.Replace(".","")))
					{
						// Names are script-encoded because the messages end up inside a quoted
						// script string; "\\n" becomes a line break in that string.
						sb.Append("文件" + HttpUtility.JavaScriptStringEncode(fileUpload.FileName) + "上传文件类型不对！必须上传" + HttpUtility.JavaScriptStringEncode(m_FileExtArr) + "的后缀名！\\n");
					}
					else if(fileUpload.FileContent.Length>(m_PhotoSize*1024))
					{
						sb.Append("文件" +HttpUtility.JavaScriptStringEncode(fileUpload.FileName)+ "请上传小于"+ m_PhotoSize + "KB的文件！\\n");
					}
					else
					{
						// Appending the slot index keeps names from the same request distinct even
						// if the random part repeats.
						string fileRndName=DataSecurity.MakeFileRndName()+i;
						var filePath=VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir) + FileSavePath(fileUpload.FileName);
						
						// Collapses the double slash produced when FileSavePath returns a path
						// that starts with "/".
						filePath=filePath.Replace("//","/");

                        filePath = FileSystemObject.CreateFileFolder(filePath, HttpContext.Current);

						if (!string.IsNullOrEmpty(m_FileName))
						{
							// Takes the name before the last dot, or the whole name when there is
							// none, e.g. "a.b.jpg" gives "a.b" and then "ab" for {$Origin}.
							string fileNameNoExt=fileUpload.FileName.Substring(0,fileUpload.FileName.LastIndexOf(".")<0?fileUpload.FileName.Length:fileUpload.FileName.LastIndexOf("."));

							fileRndName=m_FileName;
							fileRndName=fileRndName.Replace("{$Year}",DateTime.Now.Year.ToString());
							fileRndName=fileRndName.Replace("{$Month}",DateTime.Now.Month.ToString());
							fileRndName=fileRndName.Replace("{$Day}",DateTime.Now.Day.ToString());
							fileRndName=fileRndName.Replace("{$Hour}",DateTime.Now.Hour.ToString());
							fileRndName=fileRndName.Replace("{$Minute}",DateTime.Now.Minute.ToString());
							fileRndName=fileRndName.Replace("{$Second}",DateTime.Now.Second.ToString());
							fileRndName=fileRndName.Replace("{$Origin}",fileNameNoExt.Replace(".",""));
							fileRndName=fileRndName.Replace("{$Random}",DataSecurity.MakeFileRndName()+i);

							// Only pattern-built names are checked for collisions, since a pattern
							// without {$Random} can repeat.
							fileRndName=CheckFileExists( filePath, fileRndName ,fileExtension,0);
						}
						string allPath=filePath+fileRndName+fileExtension;
						fileUpload.SaveAs(allPath);

						// Must follow FileSavePath, because the record's Path is built from
						// m_ShowPath.
						AttachFileInfo attachFileInfo=AddFileRecord(fileUpload.FileContent.Length,fileExtension,fileRndName);

                        Thumbs.GetThumbsPath(m_ShowPath + fileRndName + fileExtension, m_ShowPath + fileRndName + "_S" + fileExtension);
						
						if(m_Watermark)DradeZo.Framework.Components.WaterMark.AddWaterMark(m_ShowPath + fileRndName + fileExtension);
						// The slot chosen as thumbnail calls ChangeThumbField with only path and
						// thumbnail; every other slot calls DealwithUpload with size and record id
						// as well.
						if (i==thumbIndex)
						{
							js.Append("parent." + returnJSFunction + "ChangeThumbField(\"" + HttpUtility.JavaScriptStringEncode(attachFileInfo.Path) + "\",\"" + HttpUtility.JavaScriptStringEncode(m_ShowPath + fileRndName + "_S" + fileExtension) + "\");"); 
						}
						else
						{
							js.Append("parent." + returnJSFunction + "DealwithUpload(\"" + HttpUtility.JavaScriptStringEncode(attachFileInfo.Path) + "\",\"" + attachFileInfo.Size.ToString() + "\",\"" + attachFileInfo.Id.ToString() + "\",\"" + HttpUtility.JavaScriptStringEncode(m_ShowPath + fileRndName + "_S"+fileExtension) + "\");"); 
						}
						sb.Append("文件" + HttpUtility.JavaScriptStringEncode(fileUpload.FileName) + "上传成功！\\n");
					}
				}
			}

			if (sb.Length>0)
				{
				// All per-file messages, including successes, are sent in one call after the loop.
				js.Append("parent." + returnJSFunction + "ErrMessage(\"" + sb.ToString() + "\");"); 
				}
            js.Append("</script>");
            Page.ClientScript.RegisterStartupScript(GetType(), "UpdateParent", js.ToString());
		}

		/// <summary>
		/// Probes FilePath+name+ext, then name1, name2 and so on until a free one is found. For "a"
		/// and ".jpg" with "a.jpg" taken it returns "a1"; with "a1.jpg" also taken, "a2".
		/// </summary>
		private string CheckFileExists(string FilePath,string FileName,string FileExt, int i)
		{
			string chkFileName=FileName;
				if(i>0)chkFileName+=i.ToString();
				i++;
				if(File.Exists(FilePath  + chkFileName + FileExt))
				{
                    return CheckFileExists(FilePath, FileName, FileExt, i);
				}
				else
				{
					return chkFileName;
				}

		}

		private AttachFileInfo AddFileRecord(long fileSize,string fileExtension,string fileRndName)
		{

			AttachFileInfo attachFileInfo=new AttachFileInfo();
            attachFileInfo.Name = fileRndName + fileExtension;
            attachFileInfo.Path = m_ShowPath + fileRndName + fileExtension;
			attachFileInfo.Size=fileSize;
			attachFileInfo.UserName=PEContext.Current.Admin.UserName;
			// The file type is stored as the bare extension followed by a fixed suffix, e.g. "jpg"
			// plus that suffix.
			attachFileInfo.FileType=fileExtension.Replace(".","")+"文件";

            Files.Add(attachFileInfo);

			return attachFileInfo;
		}
	}
}
