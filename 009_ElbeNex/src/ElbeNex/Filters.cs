/*
 * Picks one of two XML element tags by a flag and reports whether it occurs under the document's
 * first matching element, writes each hashtable entry to its own file only when that file is
 * absent, and returns the filter list from Filter called with fixed arguments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DevComponents.DotNetBar;
using Npgsql;
using NpgsqlTypes;
using System.Data.OleDb;
using System.Xml;
using System.Windows.Forms;

namespace ElbeNex
{
	internal static partial class Filters
	{
		public static bool DefaultExist(bool FilterRtr)
		{
			bool result;
			// Any exception while loading or searching ends in false rather than propagating; an
			// empty match list makes the indexer return null, so the next call throws and is
			// caught.
			try
			{
				string xmlTag;
				if (FilterRtr==true) {xmlTag = "턲퍑誯랕㱎눶隦譽쭭뤎鰐쐺誌";}else{xmlTag="띈뱇빁뉵륾ꑯꑫꅢ깱齠ꥶ须齠鵦镺鱯镪驥";};
							
				XmlDocument xDoc=new XmlDocument();
				xDoc.Load(""); 
				
				XmlElement rootElem=(XmlElement) xDoc.GetElementsByTagName("")[0];
				// GetElementsByTagName searches all depths below the root, so a nested match also
				// counts.
				if(rootElem.GetElementsByTagName(xmlTag).Count>0) 
					{
						result = true;
					}else{
						result = false;
					}
			}catch(Exception e){
				result = false;
			}
			return result;
		}
		public static void CreateFromHashtable()
		{
			string assetPath = GlobalClass.assemblyPath+"삑꼋쪵鴄裍뤔뤶쬎릠뫀꾬" ;

			Hashtable fileIDs = DefaultIDs();

			foreach(string fileType in fileIDs.Keys) {
				// Existing files are never overwritten; only missing ones receive the hashtable
				// value.
				if (!File.Exists(assetPath+"ꕞ"+fileType)){

					string assetString = fileIDs[fileType].ToString();
					// Every question mark is stripped from the stored value before writing.
					assetString=assetString.Replace("?","");
			
					File.WriteAllText(assetPath+"ꕞ"+fileType, assetString);
				}
			}
			
			assetPath = GlobalClass.assemblyPath + "녒졏驥饦齠驭驥";
			Hashtable fileNames = DefaultNames();

			foreach(string fileType in fileNames.Keys) {
				if (!File.Exists(assetPath+"ꕞ"+fileType)){

					string assetString = fileNames[fileType].ToString();
					assetString=assetString.Replace("?","");
			
					File.WriteAllText(assetPath+"ꕞ"+fileType, assetString);
				}
			}
		}
		internal static List<LBFilter> FillFilters()
		{
			// Passes a null Stake and the full DateTime.MinValue to DateTime.MaxValue span.
			return Filter((Stake)null, true, false, false,true,false,false,DateTime.MinValue, DateTime.MaxValue);
		}
	}
}
