/*
 * Reads a parser type's public static fields by reflection to learn its site, import kind and
 * hand-split text, then builds a new parser for each call to import one hand and return it as XML.
 * Only the Site field is required.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
namespace IxreTro.Parsers
{
	internal class SiteInfo
	{
		public SitesType Site { get; private set; }

		public HandImportType ImporterType { get; private set; }

		public Type Type { get; private set; }

		public string[] SplitText { get; private set; }

		public SiteInfo(Type Type)
		{
			this.Type = Type;
			// No fallback here: a type without a public Site field makes GetField return null and
			// the constructor throw.
			Site = (SitesType)Type.GetField("Site").GetValue(null);
			try
			{
				// A missing field or failed cast falls back to StandardHand.
				ImporterType = (HandImportType)Type.GetField("ImporterType").GetValue(null);
			}
			catch
			{
				ImporterType = HandImportType.StandardHand;
			}
			try
			{
				// SplitText stays null when the field is absent or unreadable.
				SplitText = (string[])Type.GetField("HandSplitText").GetValue(null);
			}
			catch
			{
			}
		}

		public string Invoke(string Hand, string Filename, List<string> HandsToSkip, out List<ParserError> Errors)
		{
			// A fresh instance per call keeps parser state from carrying between hands.
			BaseParser baseParser = (BaseParser)Activator.CreateInstance(Type);
			baseParser.Import(Site, Hand, Filename, HandsToSkip, out Errors);
			return baseParser.ToXML();
		}

		public string Invoke(string Hand, string Filename, List<string> HandsToSkip, out List<ParserError> Errors, string[] HandBlocks)
		{
			BaseParser baseParser = (BaseParser)Activator.CreateInstance(Type);
			baseParser.Import(Site, Hand, Filename, HandsToSkip, out Errors, HandBlocks);
			return baseParser.ToXML();
		}

		public string Invoke(string Hand, string Filename, List<string> HandsToSkip)
		{
			// This list is replaced by the out argument of the call below.
			List<ParserError> Errors = new List<ParserError>();
			return Invoke(Hand, Filename, HandsToSkip, out Errors);
		}
	}
}
