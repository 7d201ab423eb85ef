using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using SitNGoWizard.General.Interfaces;

namespace SitNGoWizard.OpponentModel
{
	public class EOMTournament : ITournament
	{
		public EOMTournament(
			int id,
			string siteName,
			string name,
			int entryFeePrizePool,
			int entryFeeRake,
			List<double> payouts)
		{
			_id					= id;
			_siteName			= siteName;
			_name				= name;
			_entryFeePrizePool	= entryFeePrizePool;
			_entryFeeRake		= entryFeeRake;
			_payouts			= payouts;
		}

		public EOMTournament(int id, XmlElement elemTournament)
		{
			_id						= id;

			if (elemTournament.Name != "Tournament")
			{
				throw new Exception("Element not found: Tournament");
			}

			// SiteID
			if (!elemTournament.HasAttribute("siteID"))
			{
				throw new Exception("Attribute siteID not found in element Tournament");
			}
			_siteName = elemTournament.GetAttribute("siteID");

			// Name
			if (!elemTournament.HasAttribute("id"))
			{
				throw new Exception("Attribute id not found in element Tournament");
			}
			// The tournament's name comes from the XML "id" attribute, while ID is the constructor
			// argument.
			_name = elemTournament.GetAttribute("id");

			// Payouts
			_payouts = null;
			// Without a payouts attribute, Payouts is null rather than an empty list.
			if (elemTournament.HasAttribute("payouts"))
			{
				_payouts = ToDoubleList(elemTournament.GetAttribute("payouts"));
			}

			// EntryFeePrizePool
			_entryFeePrizePool = 0;
			if (elemTournament.HasAttribute("buyIn"))
			{
				// A failed parse sets the out value to 0, so a non-numeric buyIn reads as 0.
				Int32.TryParse(elemTournament.GetAttribute("buyIn"), out _entryFeePrizePool);
			}

			// EntryFeeRake
			_entryFeeRake = 0;
			if (elemTournament.HasAttribute("rake"))
			{
				Int32.TryParse(elemTournament.GetAttribute("rake"), out _entryFeeRake);
			}

			// Games
			_games = new List<IGame>();
			// GetElementsByTagName searches all descendants, so the first Games element in
			// document order is used, and every Game nested anywhere beneath it is read.
			XmlNodeList nodeList = elemTournament.GetElementsByTagName("Games");
			if (0 < nodeList.Count)
			{
				XmlElement elemGames = (XmlElement)nodeList[0];
				nodeList = elemGames.GetElementsByTagName("Game");
				for (int index = 0; index < nodeList.Count; index++)
				{
					IGame iGame = new EOMGame((XmlElement)nodeList[index]);
					_games.Add(iGame);
				}
			}
		}

		public int ID { get { return _id; } } 
		public string SiteName { get { return _siteName; } }
		public string Name { get { return _name; } }
		public int EntryFeePrizePool { get { return _entryFeePrizePool; } }
		public int EntryFeeRake { get { return _entryFeeRake; } }
		public List<double> Payouts { get { return _payouts; } }
		public List<IGame> IGames { get { return _games; } }

		public static List<Int32> ToIntList(String str)
		{
			List<Int32> intList = new List<int>();
			String[] strArray = str.Split(',' );
			Int32 temp;

			foreach (String strVal in strArray)
			{
				temp = 0;
				// Pieces that are not integers are dropped, so "1,x,3" gives [1, 3] instead of
				// failing.
				if (Int32.TryParse(strVal, out temp))
				{
					intList.Add(temp);
				}
			}

			return intList;
		}

		/// <summary>
		/// Parsing uses the invariant culture, as does ToString below.
		/// </summary>
		public static List<Double> ToDoubleList(String str)
		{
			List<Double> dblList	= new List<double>();
			String[] strArray		= str.Split(',');
			Double temp;

			foreach (String strVal in strArray )
			{
				temp = 0;
				// An empty input splits into one empty piece that fails to parse, which gives an
				// empty list.
				if (Double.TryParse(strVal, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out temp))
				{
					dblList.Add(temp);
				}
			}

			return dblList;
		}

		public static String ToString(List<Double> values)
		{
			StringBuilder output = new StringBuilder();

			foreach (Double val in values )
			{
				// A comma goes before every value except the first, so [0.5, 0.25] becomes
				// "0.5,0.25" and an empty list becomes "".
				if (0 < output.Length)
				{
					output.Append(",");
				}
				output.Append(val.ToString(CultureInfo.InvariantCulture));
			}

			return output.ToString();
		}

		private int _id;
		private string _siteName = String.Empty;
		private string _name = String.Empty;
		private int _entryFeePrizePool;
		private int _entryFeeRake;
		private List<double> _payouts = new List<double>( );
		/// <summary>
		/// The value-based constructor never assigns _games, so there IGames stays this empty list.
		/// </summary>
		private List<IGame> _games = new List<IGame>();
	}
}
