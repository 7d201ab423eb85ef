/*
 * Holds a tree control's contents as XML text so they can be serialized and restored.
 * Serialization captures the owning control's live contents through Document. Deserialization
 * keeps only the text in m_xml, and that constructor sets no owner. Update turns the stored text,
 * or an empty skeleton when none was stored, into an XmlDocument. It then pushes that document
 * into the control through Document's setter, which also raises PropertyChanged, so an owning
 * control is needed before Update runs.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Xml;

namespace Alnonix.SftTreeNET
{
    /// <summary>
    /// An instance of the ContentsClass class is used to serialize the
    /// contents of the tree control.
    /// </summary>
    [Editor(typeof(ContentsCollectionEditor), typeof(UITypeEditor))]
    [Description("An instance of the ContentsClass class is used to serialize the contents of the tree control.")]
    [ToolboxItem(false)]
    [TypeConverter(typeof(ContentsConverter))]
    [Serializable]
    public class ContentsClass : INotifyPropertyChanged, ISerializable, IOwningControl, Alnonix.Controls.IOwningControlBase
    {
        internal SftTree m_OwningControl;
        /// <summary>
        /// Starts empty so that Update falls back to the default skeleton when nothing was
        /// deserialized; each serialization with an owner refreshes it from the control.
        /// </summary>
        private string m_xml = "";

        internal ContentsClass(SftTree owningControl)
        {
            m_OwningControl = owningControl;
        }

        /// <summary>
        /// Restores only the XML text; m_OwningControl stays null here, so the text reaches a
        /// control only when Update runs against an owner.
        /// </summary>
        private ContentsClass(SerializationInfo info, StreamingContext context)
        {
            m_xml = info.GetString("xmlContents");
        }

        [Browsable(false)]
        SftTree IOwningControl.OwningControl
        {
            get
            {
                return m_OwningControl;
            }
        }
        private SftTree OwningControl
        {
            get
            {
                return m_OwningControl;
            }
        }
        #region IOwningControlBase Members

        [Browsable(false)]
        Alnonix.Controls.AlnonixUserControl Alnonix.Controls.IOwningControlBase.OwningControl
        {
            get
            {
                return m_OwningControl;
            }
        }

        #endregion

        #region " ISerializable implementation"
        void ISerializable.GetObjectData(SerializationInfo info,
                                           StreamingContext context)
        {
            // The live contents can be read only through an owner; without one, the text last
            // deserialized (or the empty default) is written back unchanged.
            if (((IOwningControl)this).OwningControl != null)
            {
                m_xml = Document.InnerXml;
            }
            info.AddValue("xmlContents", m_xml, typeof(string));
        }
        #endregion

        [Browsable(false)]
        [Description("Occurs when a property of a ContentsClass instance is modified.")]
        public event System.ComponentModel.PropertyChangedEventHandler
                                                PropertyChanged;

        private void
        NotifyPropertyChanged(string property)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this,
                          new System.ComponentModel.PropertyChangedEventArgs(
                                                                      property));
            }
        }
        internal void
        Update()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Empty text means nothing was stored, so a skeleton is loaded instead: empty Items,
            // Headers and Footers sections, each holding an empty _Images element.
            if (m_xml == "")
            {
                xmlDoc.LoadXml("<xml>" +
                               "<Items><_Images /></Items>" +
                               "<Headers><_Images /></Headers>" +
                               "<Footers><_Images /></Footers>" +
                               "</xml>");
            }
            else
            {
                xmlDoc.LoadXml(m_xml);
            }
            // Assigning through the property rather than a field is what hands the document to the
            // control and raises the change notification.
            Document = xmlDoc;
        }

        [Browsable(false)]
        [Description("The XML document representing the contents of the tree control.")]
        [DesignerSerializationVisibility(
            System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public XmlDocument
        Document
        {
            get
            {
                // Nothing is cached here; each read asks the control for its current contents.
                return SftTree.GetContents(OwningControl, PersistContentsEnum.Contents);
            }
            set
            {
                SftTree.SetContents(OwningControl, value, PersistContentsEnum.Contents);
                // For designs whose version is older than the given one, this flag is set on the
                // control after the contents are loaded; newer designs leave the flag as it is.
                if (Alnonix.Controls.SerializeSupport.OlderThan(OwningControl.DesignVersion, "2.0.8.0"))
                {
                    OwningControl.m_fOlderThan_2_0_8_0 = true;
                }
                NotifyPropertyChanged("Document");
            }
        }

    }
}
