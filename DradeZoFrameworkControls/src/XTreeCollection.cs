using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// 一层树节点；ToString() 给出 XLoadTree 在浏览器里读取的 XML：
    /// &lt;tree&gt;&lt;tree text="..." action="..." src="..." .../&gt;...&lt;/tree&gt;
    /// </summary>
    public class XTreeCollection : Collection<XTreeItem>
    {
        public override string ToString()
        {
            var text = new StringWriter();
            text.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("tree");
                foreach (XTreeItem item in this)
                {
                    writer.WriteStartElement("tree");
                    WriteAttribute(writer, "text", item.Text);
                    WriteAttribute(writer, "title", item.Title);
                    WriteAttribute(writer, "action", item.Action);
                    WriteAttribute(writer, "target", item.Target);
                    WriteAttribute(writer, "src", item.XmlSrc);
                    WriteAttribute(writer, "nodeId", item.NodeId);
                    WriteAttribute(writer, "arrModelId", item.ArrModelId);
                    WriteAttribute(writer, "arrModelName", item.ArrModelName);
                    WriteAttribute(writer, "arrPurview", item.ArrPurview);
                    WriteAttribute(writer, "icon", item.Icon);
                    WriteAttribute(writer, "expand", item.Expand);
                    WriteAttribute(writer, "anchorType", item.AnchorType);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return text.ToString();
        }

        private static void WriteAttribute(XmlWriter writer, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                writer.WriteAttributeString(name, value);
            }
        }
    }
}
