using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

namespace Parsing
{
    /// <summary>
    /// Reads the settings files: text between markers or tags, and values of XML elements and attributes.
    /// </summary>
    internal static class TextExtractor
    {
        public static Encoding DefaultEncoding = Encoding.UTF8;
        public static Encoding TextEncoding { get { return DefaultEncoding; } }

        public static string ReadAllText(string path, Encoding encoding) { return File.ReadAllText(path, encoding); }
        public static string ReadText(string path, Encoding encoding) { return ReadAllText(path, encoding); }

        /// <summary>Text between the first start marker and the next end marker (an empty end runs to the end);
        /// with includeMarkers the markers are kept. Null when the start marker is absent.</summary>
        public static string Between(string text, string start, string end, bool includeMarkers)
        {
            int i = text.IndexOf(start, StringComparison.Ordinal);
            if (i < 0) return null;
            int from = i + start.Length;
            int j = end.Length == 0 ? -1 : text.IndexOf(end, from, StringComparison.Ordinal);
            if (j < 0) j = text.Length;
            return includeMarkers ? text.Substring(i, Math.Min(text.Length, j + end.Length) - i) : text.Substring(from, j - from);
        }

        public static string GetValueFromTokenizedString(string text, string start, string end, bool includeMarkers)
        {
            return Between(text, start, end, includeMarkers);
        }

        /// <summary>Content of &lt;tag&gt;…&lt;/tag&gt; in the text, or the default when the tag is absent.</summary>
        public static string GetTag(string text, string tag, string defaultValue, bool includeTags)
        {
            string s = text == null ? null : Between(text, "<" + tag + ">", "</" + tag + ">", includeTags);
            return s ?? defaultValue;
        }

        /// <summary>Inner text of the first element of that name, or the default.</summary>
        public static string GetValue(XmlDocument doc, string element, string defaultValue)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(element);
            return nodes.Count > 0 ? nodes[0].InnerText : defaultValue;
        }

        /// <summary>
        /// The attribute of the element whose name attribute is <paramref name="name"/>; the alternate set
        /// reads "attribute_alt" first. Empty when either is absent.
        /// </summary>
        public static string ReadData(XmlDocument doc, string name, string attribute, bool alternate)
        {
            foreach (XmlElement e in doc.GetElementsByTagName("*"))
            {
                if (e.GetAttribute("name") != name) continue;
                if (alternate && e.HasAttribute(attribute + "_alt")) return e.GetAttribute(attribute + "_alt");
                return e.GetAttribute(attribute);
            }
            return "";
        }

        public static string GetAttributeStringFromXmlDoc(XmlDocument doc, string name, string attribute, bool alternate) { return ReadData(doc, name, attribute, alternate); }

        /// <summary>Names of the &lt;stat&gt; entries in the manifest (Databases.xml), in file order.</summary>
        public static string[] GetStatNames(bool alternate)
        {
            XmlNodeList stats = LoadManifest().GetElementsByTagName("stat");
            string[] names = new string[stats.Count];
            for (int i = 0; i < names.Length; i++) names[i] = ((XmlElement)stats[i]).GetAttribute("name");
            return names;
        }

        /// <summary>Each &lt;stat&gt; entry as a PlayerStatsRecord keyed by name; its attributes fill the fields of the same names.</summary>
        public static Hashtable GetStatRanges()
        {
            Hashtable ranges = new Hashtable();
            foreach (XmlElement e in LoadManifest().GetElementsByTagName("stat"))
            {
                PlayerStats.PlayerStatsRecord r = new PlayerStats.PlayerStatsRecord();
                foreach (System.Reflection.FieldInfo f in typeof(PlayerStats.PlayerStatsRecord).GetFields())
                    if (e.HasAttribute(f.Name)) f.SetValue(r, double.Parse(e.GetAttribute(f.Name), System.Globalization.CultureInfo.InvariantCulture));
                ranges[e.GetAttribute("name")] = r;
            }
            return ranges;
        }

        private static XmlDocument LoadManifest()
        {
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(ReadAllText(AppConfiguration.AppSettings.ManifestFilePath, DefaultEncoding));
            return doc;
        }
    }
}
