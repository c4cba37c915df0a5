using System.IO;
using System.Xml;

namespace GaldaDex.IntelliControl.Utilities
{
    /// <summary>
    /// Reads and writes one setting of an XML file, such as app.xml.
    /// </summary>
    public class OperateXmlFile
    {
        /// <summary>
        /// Puts the node's text, or its attribute attr when attr is not null, into value. A missing
        /// file, node or attribute leaves value as it was.
        /// </summary>
        public static void ReadConfig(string xmlFile, string xpath, string attr, ref string value)
        {
            if (!File.Exists(xmlFile))
                return;
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            XmlNode node = doc.SelectSingleNode(xpath);
            if (node == null)
                return;
            if (attr == null)
            {
                value = node.InnerText;
            }
            else if (node.Attributes[attr] != null)
            {
                value = node.Attributes[attr].Value;
            }
        }

        /// <summary>
        /// Sets the node's text, or its attribute attr when attr is not null, and saves the file.
        /// </summary>
        public static void WriteConfig(string xmlFile, string xpath, string attr, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlFile);
            XmlNode node = doc.SelectSingleNode(xpath);
            if (attr == null)
            {
                node.InnerText = value;
            }
            else
            {
                ((XmlElement)node).SetAttribute(attr, value);
            }
            doc.Save(xmlFile);
        }
    }
}
