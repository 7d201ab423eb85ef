/*
 * Builds an XML document for the home page and hands it to the main form for rendering. The
 * document holds a title, heading, message, and a list of link and spacer elements. Callers set
 * the public text fields and add links, then call Show. Show writes the fields as root attributes,
 * attaches the links, and saves a copy to a temporary file. It then renders the in-memory document
 * through the main form's home-page transform. The transform receives parameters for the data
 * folder, the four-colour-deck option and translation.
 */
using System;
using System.Xml;
using System.Xml.Xsl;
using SitNGoWizard.Localization;
using log4net;
using System.Windows.Forms;
using System.Collections;

namespace SitNGoWizard
{
    class HomePage
    {
        static readonly ILog log = LogManager.GetLogger(typeof(HomePage));
        IMainForm m_mainForm;
        XmlDocument m_doc;
        ArrayList m_links;
        /// <summary>
        /// Created by the first AddLink call and attached to the root only when Show runs.
        /// </summary>
        XmlElement m_elemLinks;

        public string Title;
        public string Heading;
        public string Message;

        public HomePage(IMainForm mainForm)
        {
            m_mainForm = mainForm;
            m_doc = Util.CreateXmlDocument(Elem.Home.ToString());

            m_links = new ArrayList();
            m_elemLinks = null;

            Title = "SitNGo Wizard";
            Message = string.Empty;
        }

        /// <summary>
        /// An empty description or link produces a spacer element instead, and the icon is then
        /// ignored.
        /// </summary>
        public void AddLink(string icon, string description, string link)
        {
            if (null == m_elemLinks)
            {
                m_elemLinks = m_doc.CreateElement(Elem.Links.ToString());
            }

            if (string.Empty == description || string.Empty == link)
            {
                XmlElement elemSpacer = m_doc.CreateElement(Elem.Spacer.ToString());
                m_elemLinks.AppendChild(elemSpacer);
            }
            else
            {
                XmlElement elemLink = m_doc.CreateElement(Elem.Link.ToString());
                elemLink.SetAttribute(Attr.icon.ToString(), icon);
                elemLink.SetAttribute(Attr.description.ToString(), description);
                elemLink.SetAttribute(Attr.link.ToString(), link);
                m_elemLinks.AppendChild(elemLink);
            }
        }

        public void AddLinkSpacer()
        {
            AddLink(string.Empty, string.Empty, string.Empty);
        }

        public void AddBackToHomeLink()
        {
            AddLinkSpacer();
            AddLink("home", "Back to home page", "home:");
        }

        public void Show()
        {
            try
            {
                log.Debug("Show starts");

                XmlElement elemRoot = Util.GetRootElement(m_doc);

                if (!string.IsNullOrEmpty(Title))
                    elemRoot.SetAttribute(Attr.title.ToString(), Title);

                if (string.Empty != Heading)
                    elemRoot.SetAttribute(Attr.heading.ToString(), Heading);

                if (string.Empty != Message)
                    elemRoot.SetAttribute(Attr.message.ToString(), Message);

                // Appending an element that is already in the tree moves it, so repeated Show
                // calls keep a single links block.
                if (null != m_elemLinks)
                    elemRoot.AppendChild(m_elemLinks);

                // The saved file is a copy; ShowPage is given m_doc itself.
                string filename = Util.GetTempXmlFile("Home");
                XsltArgumentList args = new XsltArgumentList();
                args.AddParam("data-folder", "", Util.GetDataFolder());
                // The cast throws if the option is missing or not a bool, which lands in the catch
                // below.
                args.AddParam("four-color-deck", "", (bool)m_mainForm.AppOptions["fourColorDeck"]);
                args.AddParam("allow-translate", "", LocalizationManager.Instance.AllowTranslation(typeof(HomePageStrings).Name));

                log.Debug("before doc.save");
                m_doc.Save(filename);

                log.Debug("before ShowPage");
                m_mainForm.ShowPage(m_doc, m_mainForm.HomePageTransform, args);

                log.Debug("after ShowPage");
                m_mainForm.UpdateToolbarState();
            }
            catch (Exception e)
            {
                log.Debug(e.Message);
                log.Debug(e.StackTrace);
                MessageBox.Show(e.Message);
            }
        }
    }
}
