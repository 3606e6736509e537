using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 当前管理员工作台的挂件布局。布局是一个 XML 文档，保存在管理员的个人设置（AdminProfile.WebPartSetting）中：
    /// &lt;widgets&gt;&lt;widget id="" name="" title="" left="left|right" showtitle="true|false"&gt;&lt;para name=""&gt;值&lt;/para&gt;&lt;/widget&gt;&lt;/widgets&gt;，
    /// widget 的顺序即显示顺序。还没有个人设置的管理员使用默认布局 Admin/Common/Worktable_Themes/Default/widgets.xml。
    /// </summary>
    public static class WidgetXML
    {
        /// <summary>
        /// 工作台上的所有挂件，按显示顺序
        /// </summary>
        public static List<WidgetInfo> readxml()
        {
            List<WidgetInfo> list = new List<WidgetInfo>();
            foreach (XmlElement element in Load().DocumentElement.SelectNodes("widget"))
            {
                list.Add(ToWidgetInfo(element));
            }
            return list;
        }

        /// <summary>
        /// 编号为 widgetId 的挂件，没有时 IsNull 为 true
        /// </summary>
        public static WidgetInfo GetWidgets(string widgetId)
        {
            XmlElement element = FindWidget(Load(), widgetId);
            return element == null ? new WidgetInfo(true) : ToWidgetInfo(element);
        }

        /// <summary>
        /// 在布局的最后添加挂件
        /// </summary>
        public static void AddWidget(WidgetInfo widget)
        {
            XmlDocument doc = Load();
            XmlElement element = doc.CreateElement("widget");
            element.SetAttribute("id", widget.ID);
            doc.DocumentElement.AppendChild(element);
            SetAttributes(element, widget);
            Save(doc);
        }

        /// <summary>
        /// 保存挂件的名称、标题、所在栏和是否显示标题
        /// </summary>
        public static void SetWidget(WidgetInfo widget)
        {
            XmlDocument doc = Load();
            XmlElement element = FindWidget(doc, widget.ID);
            if (element == null)
            {
                throw new ArgumentException("工作台上没有此挂件：" + widget.ID);
            }
            SetAttributes(element, widget);
            Save(doc);
        }

        /// <summary>
        /// 从布局中删除挂件
        /// </summary>
        public static void RemoveWidget(string widgetId)
        {
            XmlDocument doc = Load();
            XmlElement element = FindWidget(doc, widgetId);
            if (element != null)
            {
                doc.DocumentElement.RemoveChild(element);
                Save(doc);
            }
        }

        /// <summary>
        /// 按拖放后的顺序重排挂件：order 为左栏的挂件编号（以逗号分隔）、分号、右栏的挂件编号，
        /// 如 "a,b;c"。没有列出的挂件排在最后，所在栏不变。
        /// </summary>
        public static void MoveWidgets(string order)
        {
            XmlDocument doc = Load();
            string[] columns = (order ?? string.Empty).Split(';');
            List<XmlElement> moved = new List<XmlElement>();
            for (int i = 0; i < columns.Length && i < 2; i++)
            {
                foreach (string widgetId in columns[i].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    XmlElement element = FindWidget(doc, widgetId.Trim());
                    if (element != null && !moved.Contains(element))
                    {
                        element.SetAttribute("left", i == 0 ? "left" : "right");
                        moved.Add(element);
                    }
                }
            }
            XmlNode root = doc.DocumentElement;
            for (int i = moved.Count - 1; i >= 0; i--)
            {
                root.PrependChild(root.RemoveChild(moved[i]));
            }
            Save(doc);
        }

        /// <summary>
        /// 挂件的参数值，没有此参数时为空字符串
        /// </summary>
        public static string getWidgetPara(string widgetId, string paraName)
        {
            XmlElement element = FindWidget(Load(), widgetId);
            XmlNode para = element == null ? null : FindPara(element, paraName);
            return para == null ? string.Empty : para.InnerText;
        }

        /// <summary>
        /// 设置挂件的参数值
        /// </summary>
        public static void setWidgetPara(string widgetId, string paraName, string value)
        {
            XmlDocument doc = Load();
            XmlElement element = FindWidget(doc, widgetId);
            if (element == null)
            {
                throw new ArgumentException("工作台上没有此挂件：" + widgetId);
            }
            XmlNode para = FindPara(element, paraName);
            if (para == null)
            {
                XmlElement newPara = doc.CreateElement("para");
                newPara.SetAttribute("name", paraName);
                para = element.AppendChild(newPara);
            }
            para.InnerText = value;
            Save(doc);
        }

        /// <summary>
        /// 当前管理员的布局；没有个人设置时为默认布局
        /// </summary>
        private static XmlDocument Load()
        {
            XmlDocument doc = new XmlDocument();
            AdminProfileInfo profile = AdminProfile.GetAdminProfile(PEContext.Current.Admin.AdminName);
            if (!profile.IsNull && !string.IsNullOrEmpty(profile.WebPartSetting))
            {
                doc.LoadXml(profile.WebPartSetting);
            }
            else
            {
                string themes = BasePage.IsPririFen ? "Worktable_PririFen_Themes" : "Worktable_Themes";
                doc.Load(HttpContext.Current.Server.MapPath("~/Admin/Common/" + themes + "/Default/widgets.xml"));
            }
            return doc;
        }

        /// <summary>
        /// 把布局写入当前管理员的个人设置
        /// </summary>
        private static void Save(XmlDocument doc)
        {
            AdminProfileInfo profile = AdminProfile.GetAdminProfile(PEContext.Current.Admin.AdminName);
            profile.WebPartSetting = doc.OuterXml;
            if (profile.IsNull)
            {
                AdminProfile.Add(profile);
            }
            else
            {
                AdminProfile.Update(profile);
            }
        }

        private static XmlElement FindWidget(XmlDocument doc, string widgetId)
        {
            foreach (XmlElement element in doc.DocumentElement.SelectNodes("widget"))
            {
                if (element.GetAttribute("id") == widgetId)
                {
                    return element;
                }
            }
            return null;
        }

        private static XmlNode FindPara(XmlElement element, string paraName)
        {
            foreach (XmlElement para in element.SelectNodes("para"))
            {
                if (para.GetAttribute("name") == paraName)
                {
                    return para;
                }
            }
            return null;
        }

        private static void SetAttributes(XmlElement element, WidgetInfo widget)
        {
            element.SetAttribute("name", widget.Name);
            element.SetAttribute("title", widget.Title);
            element.SetAttribute("left", widget.Left);
            element.SetAttribute("showtitle", widget.ShowTitle ? "true" : "false");
        }

        private static WidgetInfo ToWidgetInfo(XmlElement element)
        {
            WidgetInfo widget = new WidgetInfo();
            widget.ID = element.GetAttribute("id");
            widget.Name = element.GetAttribute("name");
            widget.Title = element.GetAttribute("title");
            widget.Left = element.GetAttribute("left");
            widget.ShowTitle = element.GetAttribute("showtitle") == "true";
            return widget;
        }
    }
}
