/*
 * Base class for hand-history parsers whose members all return empty or null defaults. CanParse is
 * false unless overridden, so each parser for a site must override the members it supports.
 */
using System.Windows.Forms;

namespace SitNGoWizard
{
	/// <summary>
	///  IParser is the interface for imported hand history parsers.
	/// </summary>
	public class IParser
	{		
		public virtual string FileExtension { get { return string.Empty; } }
		public virtual string SiteID { get { return string.Empty; } }
		public virtual Options Options { get { return null; } }
		
		/// <summary>
		/// Returns null unless overridden, so callers receive no descriptions from this base.
		/// </summary>
		public virtual System.Collections.Hashtable ParseDescriptions(string text)
		{
			return null;
		}

		public virtual bool CanParse(Options options, string text)
		{
			return false;
		}

		public virtual System.Collections.ArrayList ParseGames(string tournamentID, Options options, string text)
		{
			return null;
		}
	}
}
