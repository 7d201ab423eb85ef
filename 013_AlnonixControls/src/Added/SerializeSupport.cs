// Saves a control's contents to an XML document and loads them back: properties marked SaveProps
// (settings), or the designer-visible properties of items and their collections (contents).
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace Alnonix.Controls
{
	public class SerializeSupport
	{
		private string m_ProductName;
		private const int MaxDepth = 64;

		public SerializeSupport(string productName) { m_ProductName = productName; }

		/// <summary>True when version a is older than version b (both dotted numbers; unreadable counts as oldest).</summary>
		public static bool OlderThan(string a, string b) {
			Version va, vb;
			if (!Version.TryParse(a ?? "", out va)) return true;
			if (!Version.TryParse(b ?? "", out vb)) return false;
			return va < vb;
		}

		/// <summary>Writes obj as element name below the document element.</summary>
		public void SaveContents(XmlDocument doc, string name, Type type, object obj, bool fProps) {
			XmlElement el = doc.CreateElement(name);
			el.SetAttribute("Product", m_ProductName ?? "");
			if (obj is IList && !fProps) SaveList(doc, el, (IList)obj, 0);
			else SaveObject(doc, el, type, obj, fProps, 0);
			doc.DocumentElement.AppendChild(el);
		}

		/// <summary>Reads element name below the document element into obj; a missing element changes nothing.</summary>
		public void LoadContents(XmlDocument doc, string name, Type type, object obj) {
			XmlElement el = doc.DocumentElement[name];
			if (el == null) return;
			if (obj is IList && el["Properties"] == null) LoadList(el, (IList)obj, 0);
			else LoadObject(el, type, obj, 0);
		}

		private static bool Saved(PropertyInfo p, bool fProps, out bool fContent) {
			fContent = false;
			if (!p.CanRead || p.GetIndexParameters().Length > 0) return false;
			SavePropsAttribute sp = (SavePropsAttribute)Attribute.GetCustomAttribute(p, typeof(SavePropsAttribute));
			DesignerSerializationVisibilityAttribute dv = (DesignerSerializationVisibilityAttribute)Attribute.GetCustomAttribute(p, typeof(DesignerSerializationVisibilityAttribute));
			fContent = dv != null && dv.Visibility == DesignerSerializationVisibility.Content;
			if (sp != null) return sp.Save;
			if (fProps) return false;
			if (dv != null && dv.Visibility == DesignerSerializationVisibility.Hidden) return false;
			BrowsableAttribute br = (BrowsableAttribute)Attribute.GetCustomAttribute(p, typeof(BrowsableAttribute));
			return fContent || br == null || br.Browsable;
		}

		private static bool IsText(Type t) {
			if (t == typeof(string) || t.IsPrimitive || t.IsEnum) return true;
			TypeConverter c = TypeDescriptor.GetConverter(t);
			return c.GetType() != typeof(TypeConverter) && !(c is ExpandableObjectConverter) && !(c is CollectionConverter)
				&& c.CanConvertTo(typeof(string)) && c.CanConvertFrom(typeof(string));
		}

		private void SaveObject(XmlDocument doc, XmlElement el, Type type, object obj, bool fProps, int depth) {
			if (obj == null || depth > MaxDepth) return;
			foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
				bool fContent;
				if (!Saved(p, fProps, out fContent)) continue;
				object v;
				try { v = p.GetValue(obj, null); } catch (Exception) { continue; }
				if (v == null) continue;
				if (v is IList) {
					XmlElement child = doc.CreateElement(p.Name);
					SaveList(doc, child, (IList)v, depth + 1);
					el.AppendChild(child);
				} else if (IsText(p.PropertyType) && p.CanWrite) {
					PropertyDescriptor pd = TypeDescriptor.GetProperties(obj.GetType())[p.Name];
					if (pd != null && !pd.ShouldSerializeValue(obj)) continue;
					el.SetAttribute(p.Name, TypeDescriptor.GetConverter(p.PropertyType).ConvertToInvariantString(v));
				} else if (fContent || (fProps && !p.PropertyType.IsValueType)) {
					XmlElement child = doc.CreateElement(p.Name);
					SaveObject(doc, child, p.PropertyType, v, fProps, depth + 1);
					el.AppendChild(child);
				}
			}
		}

		private void SaveList(XmlDocument doc, XmlElement el, IList list, int depth) {
			foreach (object o in list) {
				XmlElement child = doc.CreateElement("Item");
				if (o != null) {
					if (o is GenericPartClass) child.SetAttribute("Type", o.GetType().AssemblyQualifiedName);
					SaveObject(doc, child, o.GetType(), o, false, depth + 1);
				}
				el.AppendChild(child);
			}
		}

		private void LoadObject(XmlElement el, Type type, object obj, int depth) {
			if (obj == null || depth > MaxDepth) return;
			Type t = obj.GetType();
			foreach (XmlAttribute a in el.Attributes) {
				PropertyInfo p = t.GetProperty(a.Name, BindingFlags.Public | BindingFlags.Instance);
				if (p == null || !p.CanWrite || p.GetIndexParameters().Length > 0 || !IsText(p.PropertyType)) continue;
				p.SetValue(obj, TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString(a.Value), null);
			}
			foreach (XmlNode n in el.ChildNodes) {
				XmlElement child = n as XmlElement;
				if (child == null) continue;
				PropertyInfo p = t.GetProperty(child.Name, BindingFlags.Public | BindingFlags.Instance);
				if (p == null || !p.CanRead || p.GetIndexParameters().Length > 0) continue;
				object v = p.GetValue(obj, null);
				// A collection made on demand is made through its "_Create" switch, as the designer does.
				PropertyInfo create = t.GetProperty("_Create" + p.Name, BindingFlags.Public | BindingFlags.Instance);
				if (v == null && create != null && create.PropertyType == typeof(bool) && create.CanWrite) {
					create.SetValue(obj, true, null);
					v = p.GetValue(obj, null);
				}
				if (v is IList) LoadList(child, (IList)v, depth + 1);
				else LoadObject(child, p.PropertyType, v, depth + 1);
			}
		}

		/// <summary>Fills a list: element i goes into member i, and members beyond the list's end are made by its Add().</summary>
		private void LoadList(XmlElement el, IList list, int depth) {
			MethodInfo add = list.GetType().GetMethod("Add", Type.EmptyTypes);
			int i = 0;
			foreach (XmlNode n in el.ChildNodes) {
				XmlElement child = n as XmlElement;
				if (child == null) continue;
				object o = null;
				string typeName = child.GetAttribute("Type");
				if (i < list.Count) o = list[i];
				else if (add != null) o = add.Invoke(list, null);
				else if (typeName.Length > 0) {
					Type pt = Type.GetType(typeName);
					if (pt != null) { o = Activator.CreateInstance(pt); list.Add(o); }
				}
				LoadObject(child, o == null ? null : o.GetType(), o, depth + 1);
				i++;
			}
		}
	}
}
