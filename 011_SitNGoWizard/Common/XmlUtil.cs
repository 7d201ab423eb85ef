using System.Xml;

namespace SitNGoWizard.General
{
    public static class XmlUtil
    {
        public enum Elem { table, games, game, players, player }

        public enum Attr { siteName, name, payouts, entryFee, entryRake, smallBlind, bigBlind, ante, heroIndex, actionIndex, stack, firstBet, holeCards }

        /// <summary>
        /// Returns an XML document with only the SitNGoWizard wrapper as its document element.
        /// </summary>
        public static XmlDocument CreateXmlDocument()
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(string.Format("<?xml version='1.0' ?><SitNGoWizard/>"));
            return xmlDoc;
        }

		/// <summary>
		/// Returns an XML document with the minimal set of root nodes required to start building nodes onto
		/// </summary>
		/// <param name="root"></param>
		/// <returns></returns>
		public static XmlDocument CreateXmlDocument(string root)
		{
			XmlDocument xmlDoc = new XmlDocument();
			// Every document gets a SitNGoWizard wrapper, and the named root sits as its first
			// child; GetRootElement reads that child back.
			xmlDoc.LoadXml(string.Format("<?xml version='1.0' ?><SitNGoWizard/>"));
			XmlElement rootElem = xmlDoc.CreateElement(root);
			xmlDoc.DocumentElement.AppendChild(rootElem);
            return xmlDoc;
		}
		public static XmlElement GetRootElement(XmlDocument doc)
		{
			if (null == doc) return null;
			XmlElement root = doc.DocumentElement;
			if (null == root || null == root.ChildNodes || 0 >= root.ChildNodes.Count) return null;
			return (XmlElement) root.ChildNodes[0];
		}
    }
}
