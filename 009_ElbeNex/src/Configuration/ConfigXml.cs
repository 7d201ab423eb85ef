using System.Collections.Generic;
using System.IO;
using System.Xml;
using BreachReports;

namespace Configuration
{
    /// <summary>
    /// The plug-in's stored advice and profiles: one XML file beside the plug-in, holding one
    /// Entry element per database record (by its name) under the root.
    /// </summary>
    internal static class ConfigXml
    {
        internal static string FilePath = Path.Combine(Registration.RegistrationState.AppDirectory, "ElbeNexConfig.xml");

        internal static XmlDocument LoadDocument()
        {
            if (!File.Exists(FilePath)) CreateDefaultDocument();
            XmlDocument doc = new XmlDocument();
            doc.Load(FilePath);
            return doc;
        }

        internal static void SaveDocument(XmlDocument doc)
        {
            doc.Save(FilePath);
        }

        internal static void CreateDefaultDocument()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateElement("Config"));
            SaveDocument(doc);
        }

        internal static XmlElement FindEntry(XmlDocument doc, BreachRecord record)
        {
            foreach (XmlElement entry in doc.DocumentElement.GetElementsByTagName("Entry"))
                if (entry.GetAttribute("name") == record.GetRawLabel()) return entry;
            return null;
        }

        internal static void AddEntry(BreachRecord record)
        {
            XmlDocument doc = LoadDocument();
            if (FindEntry(doc, record) != null) return;
            XmlElement entry = doc.CreateElement("Entry");
            entry.SetAttribute("name", record.GetRawLabel());
            doc.DocumentElement.AppendChild(entry);
            SaveDocument(doc);
        }

        internal static List<string> ListNames()
        {
            List<string> names = new List<string>();
            foreach (XmlElement entry in LoadDocument().DocumentElement.GetElementsByTagName("Entry"))
                names.Add(entry.GetAttribute("name"));
            return names;
        }

        internal static XmlElement FindChild(XmlDocument doc, XmlElement parent, string name)
        {
            foreach (XmlNode node in parent.ChildNodes)
                if (node is XmlElement && node.Name == name) return (XmlElement)node;
            return null;
        }

        internal static XmlElement GetOrCreateChild(XmlDocument doc, XmlElement parent, string name)
        {
            XmlElement child = FindChild(doc, parent, name);
            if (child == null) child = (XmlElement)parent.AppendChild(doc.CreateElement(name));
            return child;
        }

        /// <summary>The element a stored or decrypted settings document keeps its sections under.</summary>
        internal static XmlElement FindMatchingElement(XmlDocument doc)
        {
            return doc.DocumentElement;
        }
    }
}
