/*
 * Converts a single T or a list of T to an XML string and back with XmlSerializer, creating a new
 * serializer on each call. Output goes through a StringWriter, so the XML declaration names
 * utf-16. Reading a single object turns empty input or malformed XML into default(T), while
 * reading a list returns null for empty input and lets serializer errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 实例对象和Xml序列化操作、及List实例对象和Xml序列化操作。
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public sealed class Serialize<T>
    {
        static Serialize()
        {
            DradeZoSecurity.Startup();
        }
        
        #region Serialize
        /// <summary>
        /// 实体类对象转换为XML文档
        /// </summary>
        /// <param name="t">要序列化的对象</param>
        /// <returns>返回XML字符串</returns>
        public string SerializeField(T t)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding the
            // xsi and xsd namespace declarations to the root element.
            ns.Add("", "");

            //系列动态程序集将自动加载到当前应用程序域中。 如果不存在和类型匹配的动态程序集，泛型运行时将自动动态地创建一个。
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            StringWriter xmlWriter = new StringWriter(new StringBuilder());
            xmlSerializer.Serialize(xmlWriter, t,ns);
            string xmlWarpper = xmlWriter.ToString();
            xmlWriter.Close();
            return xmlWarpper;
        }

        /// <summary>
        /// 集合List转换为XML文档
        /// </summary>
        /// <param name="list">要序列化的集合</param>        
        /// <returns>返回XML字符串</returns>
        public string SerializeFieldList(IList<T> list)
        {
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            //系列动态程序集将自动加载到当前应用程序域中。 如果不存在和类型匹配的动态程序集，泛型运行时将自动动态地创建一个。
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(List<T>));
            StringWriter xmlWriter = new StringWriter(new StringBuilder());
            xmlSerializer.Serialize(xmlWriter, list, ns);
            string xmlWarpper = xmlWriter.ToString();
            xmlWriter.Close();
            return xmlWarpper;
        }
        #endregion
      
        #region DeserializeFieldList
        /// <summary>
        /// 从XML文档中反序列化创建对象副本
        /// </summary>
        /// <param name="xmlFieldList">反序列化的XML文件</param>
        /// <returns>返回集合</returns>
        public List<T> DeserializeFieldList(string xmlFieldList)
        {
            List<T> list = null;
            // Null or empty input skips parsing and returns null, not an empty list.
            if (!string.IsNullOrEmpty(xmlFieldList))
            {
                TextReader reader = new StringReader(xmlFieldList);
                list = new List<T>();
                XmlSerializer deserializer = new XmlSerializer(typeof(List<T>));
                // Malformed or mismatched XML surfaces here as InvalidOperationException and is
                // not caught.
                list = (List<T>)deserializer.Deserialize(reader);
                reader.Close();

            }
            return list;
        }

        /// <summary>
        /// 从XML文档中反序列化创建对象副本
        /// </summary>
        /// <param name="xmlField">反序列化的XML文件</param>       
        public T DeserializeField(string xmlField)
        {
            T result = default(T);


            if (!string.IsNullOrEmpty(xmlField))
            {
                try
                {
                    TextReader reader = new StringReader(xmlField);
                    XmlSerializer deserializer = new XmlSerializer(typeof(T));
                    result = (T)deserializer.Deserialize(reader);
                    reader.Close();
                    return result;
                }
                catch (InvalidOperationException)
                {
                    // XmlSerializer reports malformed or mismatched XML as
                    // InvalidOperationException, so bad input yields default(T), which is null for
                    // reference types and zero for numeric types.
                    return default(T);
                }

                
            }
            // Null or empty input also yields default(T), so callers cannot tell it apart from a
            // failed parse.
            return default(T);
        }
        #endregion

    }
}
