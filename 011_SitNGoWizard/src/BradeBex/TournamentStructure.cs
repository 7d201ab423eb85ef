/*
 * Holds one tournament definition (starting chips, players per table, starting tables, payout
 * shares, blind levels and a table of string pairs) and converts it to and from XML. The
 * XmlElement constructor reads attributes plus Payouts and Levels children, and ToElement writes
 * the same shape back. Payout and chipPayout values are multiplied by 0.01 on read and by 100 on
 * write. Each Level also has a slash-separated text form such as "10/20/5", which GetLevel matches
 * against. The two converters at the end limit what a property grid accepts for player count and
 * chip count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Xml;
using System.Drawing.Design;
using System.ComponentModel;

namespace SitNGoWizard 
{ 
	[DefaultProperty("ChipCount"),
	TypeConverter(typeof(PropertySorter))]
    public class TournamentStructure : IComparable
	{
		/// <summary>
		/// One blind level. It is a value type, so the Levels array holds independent copies rather
		/// than shared references.
		/// </summary>
		public struct Level
		{
			public int Ante;
			public int SmallBlind;
			public int BigBlind;
			/// <summary>
			/// A missing attribute becomes 0. A present but non-numeric attribute makes Int32.Parse
			/// throw FormatException.
			/// </summary>
			public Level (XmlElement elemLevel)
			{
				Ante = elemLevel.HasAttribute (Attr.ante.ToString()) ? Int32.Parse (elemLevel.GetAttribute (Attr.ante.ToString())) : 0;
				SmallBlind = elemLevel.HasAttribute (Attr.smallBlind.ToString()) ? Int32.Parse (elemLevel.GetAttribute (Attr.smallBlind.ToString())) : 0;
				BigBlind = elemLevel.HasAttribute (Attr.bigBlind.ToString()) ? Int32.Parse (elemLevel.GetAttribute (Attr.bigBlind.ToString())) : 0;
			}
			public Level (Level src)
			{
				Ante = src.Ante;
				SmallBlind = src.SmallBlind;
				BigBlind = src.BigBlind;
			}
			/// <summary>
			/// Ante is printed only when positive. For example, 10/20 with ante 0 gives "10/20",
			/// and with ante 5 gives "10/20/5".
			/// </summary>
			public override string ToString()
			{
				return (0 < Ante) 
					? String.Format ("{0}/{1}/{2}", SmallBlind, BigBlind, Ante)
					: String.Format ("{0}/{1}", SmallBlind, BigBlind);
			}
			/// <summary>
			/// Takes the second slash token. For example, "10/20/5" gives 20, while "10" or "10/"
			/// gives 0.
			/// </summary>
			public static int ParseBigBlind (string str)
			{
				string[] tokens = str.Split ('/');
				return (1 < tokens.Length && 0 < tokens[1].Length) ? Int32.Parse (tokens[1]) : 0;
			}

			/// <summary>
			/// An empty string splits into one empty token, so the result is 0 rather than an
			/// exception.
			/// </summary>
			public static int ParseSmallBlind (string str)
			{
				string[] tokens = str.Split ('/');
				return (0 < tokens.Length && 0 < tokens[0].Length) ? Int32.Parse (tokens[0]) : 0;
			}

			/// <summary>
			/// Takes the third token, so "10/20" gives 0.
			/// </summary>
			public static int ParseAnte (string str)
			{
				string[] tokens = str.Split ('/');
				return (2 < tokens.Length && 0 < tokens[2].Length) ? Int32.Parse (tokens[2]) : 0;
			}
			
			/// <summary>
			/// Returns the sum of field differences, not a field-by-field ordering. A field with no
			/// matching token is compared against zero. For example, level 10/20/5 against "10/20"
			/// gives 0+0+5 = 5. Differences can cancel: level 10/25 against "15/20" gives -5+5 = 0.
			/// An empty token, as in "10//5", makes Int32.Parse throw.
			/// </summary>
			public int Compare (string levelDescription)
			{
				string[] tokens = levelDescription.Split ('/');
				int[] args = new int [tokens.Length];
				for (int inx = 0; inx < tokens.Length; inx++)
				{
					args[inx] = Int32.Parse (tokens[inx]);
				}
				return (((1 <= args.Length) ? SmallBlind - args[0] : SmallBlind)
					+ ((2 <= args.Length) ? BigBlind - args[1] : BigBlind)
					+ ((3 <= args.Length) ? Ante - args[2] : Ante));
			}

			/// <summary>
			/// Unlike the XML constructor, a missing attribute leaves the current field unchanged.
			/// Because Level is a struct, this only changes the copy it is called on.
			/// </summary>
			public void FromElement (XmlElement elemLevel)
			{
				if (elemLevel.HasAttribute (Attr.smallBlind.ToString()))
				{
					SmallBlind = Int32.Parse (elemLevel.GetAttribute (Attr.smallBlind.ToString()));
				}
				if (elemLevel.HasAttribute (Attr.bigBlind.ToString()))
				{
					BigBlind = Int32.Parse (elemLevel.GetAttribute (Attr.bigBlind.ToString()));
				}
				if (elemLevel.HasAttribute (Attr.ante.ToString()))
				{
					Ante = Int32.Parse (elemLevel.GetAttribute (Attr.ante.ToString()));
				}
			}
			/// <summary>
			/// Fields that are zero or negative are omitted. Reading the element back through the
			/// constructor therefore turns them into 0.
			/// </summary>
			public XmlElement ToElement(XmlDocument doc)
			{
				XmlElement elemLevel = doc.CreateElement (Elem.Level.ToString());
				if (0 < SmallBlind)
				{
					elemLevel.SetAttribute (Attr.smallBlind.ToString(), SmallBlind.ToString());
				}
				if (0 < BigBlind)
				{
					elemLevel.SetAttribute (Attr.bigBlind.ToString(), BigBlind.ToString());
				}
				if (0 < Ante)
				{ 
					elemLevel.SetAttribute (Attr.ante.ToString(), Ante.ToString());
				}
				return elemLevel;
			}
		}                
		
        const string CATEGORY_General = "General";
	
		string m_id;
		string m_siteID;

		int m_chipCount;
		int m_playerCount;
        int _startingTableCount;
		/// <summary>
		/// Payout shares as fractions, in the order they appear in the XML.
		/// </summary>
		double[] m_payouts;
        double _chipPayout;

		Level[] m_levels;

		/// <summary>
		/// String keys mapped to string values. They are parsed from the "match" attribute as
		/// key=value pairs separated by ';'.
		/// </summary>
		Hashtable m_matchTable;
		bool m_userDefined;
		[Browsable (false)]
		public string ID
		{
			get { return m_id;}
			set { m_id = value; }
		}
		[Browsable (false)]
		public string SiteID
		{
			get { return m_siteID;}
			set { m_siteID = value; }
		}

		[Browsable (false)]
		public Hashtable MatchTable { get { return m_matchTable; } }
        
        [Category ("General"),
        DefaultValue ("1000"),
		Description ("The number of chips each players has at the start of the tournament."),
		TypeConverter (typeof(ChipCountConverter)),
		DisplayName ("Chip count"),
        PropertyOrder (10)]
		public int ChipCount { get { return m_chipCount; } set { m_chipCount = value; } }

        [Category ("General"),
        DefaultValue ("9"),
		Description ("The number of players at a single table at the start of the tournament."),
		TypeConverter (typeof(PlayerCountConverter)),
		DisplayName ("Player count"),
        PropertyOrder (20)]
		public int PlayerCount { get { return m_playerCount; } set { m_playerCount = value; } }
        
        [Category ("General"),
        DefaultValue ("0"),
		Description ("The number of tables at the start of the tournament. Enter zero if the number varies depending on the number of participants."),
		DisplayName ("Starting table count"),
        PropertyOrder (30)]
		public int StartingTableCount 
		{ 
			// A stored value below 1, including the 0 that means "varies", reads as 1. The copy
			// constructor and ToElement go through this getter, so they carry 1 rather than 0.
			get { return (1 > _startingTableCount) ? 1 : _startingTableCount; } 
			set { _startingTableCount = value; } 
		}

		[Browsable (false)]
		public double[] Payouts { get { return m_payouts; } set { m_payouts = value; } }
        
		[Browsable (false)]
        public double ChipPayout { get { return _chipPayout; } set { _chipPayout = value; } }

		[Browsable (false)]
		public Level[] Levels { get { return m_levels; } set { m_levels = value; } }
      
		[Browsable (false)]
		public bool UserDefined { get { return m_userDefined; } set { m_userDefined = value; } }
		[Browsable (false)]
		public int MinimumPlayerCount 
		{ 
			// Counts the leading payouts equal to the first one, within 1e-5, and adds one. For
			// example, {0.5,0.3,0.2} gives 2 and {0.5,0.5,0} gives 3. An empty Payouts array
			// throws IndexOutOfRangeException.
			get { 
				int playerCount = 2;
				double prizeValue = Payouts[0];
				for (int payoutInx = 1; payoutInx < Payouts.Length; payoutInx++)
				{
					if (0.00001 < Math.Abs (Payouts[payoutInx] - prizeValue)) break;
					playerCount++;
				}
				return playerCount; 
			}
		}

		/// <summary>
		/// Arrays start empty, not null, so Length checks and loops elsewhere need no null test.
		/// </summary>
		public TournamentStructure()
		{
			m_siteID = String.Empty;
			m_id = String.Empty;
			m_playerCount = 9;
			m_chipCount = 1000;
			m_userDefined = false;
            _startingTableCount = 0;
			m_matchTable = new Hashtable();
			m_payouts = new double[]{};
            _chipPayout = 0;
			m_levels = new Level[]{};
		}
		
		/// <summary>
		/// A null src keeps the defaults. Payouts and Levels are copied element by element, so
		/// later edits to either object do not affect the other. Hashtable.Clone is shallow, but
		/// the entries read from XML are strings.
		/// </summary>
		public TournamentStructure (TournamentStructure src) : this ()
		{
			if (null != src)
			{
				m_siteID = src.SiteID;
				m_id = src.ID;
				m_playerCount = src.PlayerCount;
				m_chipCount = src.ChipCount;
                _startingTableCount = src.StartingTableCount;
                _chipPayout = src.ChipPayout;
				m_userDefined = src.UserDefined;
				m_matchTable = (Hashtable) src.m_matchTable.Clone();
				m_payouts = new double[src.Payouts.Length];
				for (int inx = 0; inx < src.Payouts.Length; inx++)
				{
					m_payouts[inx] = src.Payouts[inx];
				}
				m_levels = new Level[src.Levels.Length];
				for (int inx = 0; inx < src.Levels.Length; inx++)
				{
					m_levels[inx] = new Level (src.Levels[inx]);
				}
			}
		}

        /// <summary>
        /// The siteID argument is assigned after the XML is read, so it overrides any siteID
        /// attribute.
        /// </summary>
        public TournamentStructure(string siteID, XmlElement elemStructure)
            : this(elemStructure)
        {
            m_siteID = siteID;
        }

		public TournamentStructure(XmlElement elemStructure) : this ()
		{
            if (elemStructure.HasAttribute(Attr.siteID.ToString()))
            {
                SiteID = elemStructure.GetAttribute(Attr.siteID.ToString());
            }
			if (elemStructure.HasAttribute (Attr.id.ToString()))
			{
				ID = elemStructure.GetAttribute (Attr.id.ToString());
			}
			// A missing playerCount or chipCount becomes 0 here, replacing the defaults of 9 and
			// 1000 set by this().
			PlayerCount = elemStructure.HasAttribute (Attr.playerCount.ToString()) ? Int32.Parse( elemStructure.GetAttribute(Attr.playerCount.ToString())) : 0;
			ChipCount = elemStructure.HasAttribute (Attr.chipCount.ToString()) ? Int32.Parse (elemStructure.GetAttribute (Attr.chipCount.ToString())) : 0;
			StartingTableCount = elemStructure.HasAttribute ("startingTableCount") ? Int32.Parse (elemStructure.GetAttribute ("startingTableCount")) : 0;
            _chipPayout = elemStructure.HasAttribute("chipPayout") ? 0.01 * Double.Parse(elemStructure.GetAttribute("chipPayout")) : 0;
            m_matchTable = new Hashtable();
            if (elemStructure.HasAttribute(Attr.match.ToString()))
            {
                string[] structures = elemStructure.GetAttribute(Attr.match.ToString()).Split(';');
                foreach (string structureID in structures)
                {
                    string[] val = structureID.Split ('=');
                    // Pieces without exactly one '=' are skipped. A repeated key keeps the last
                    // value.
                    if (2 == val.Length)
                    {
                        m_matchTable[val[0]] = val[1];
                    }
                }
            }
			// Every child node is cast to XmlElement, so a comment or text node between elements
			// throws InvalidCastException. Children with other names are ignored.
			for (IEnumerator iter = elemStructure.GetEnumerator(); iter.MoveNext();)
			{
				XmlElement child = (XmlElement) iter.Current;
				if (child.Name == Elem.Payouts.ToString())
				{
					// The array is sized by the child count, and each payout's text is scaled by
					// 0.01. For example, "50" becomes 0.5.
					m_payouts = new double [child.ChildNodes.Count];
					int payoutInx = 0;
					for (IEnumerator payoutIter = child.GetEnumerator(); payoutIter.MoveNext();)
					{
						XmlElement payoutElem = (XmlElement) payoutIter.Current;
						Payouts[payoutInx++] = 0.01 * Double.Parse (payoutElem.InnerText);
					}
				}
				else if (child.Name == Elem.Levels.ToString())
				{
					m_levels = new Level [child.ChildNodes.Count];
					int levelInx= 0;
					for (IEnumerator levelIter = child.GetEnumerator(); levelIter.MoveNext();)
					{
						XmlElement levelElem = (XmlElement) levelIter.Current;
						m_levels[levelInx++] = new Level (levelElem);
					}
				}
			}
		}

		/// <summary>
		/// Replaces the array with one that is one element longer, so callers holding the old
		/// Payouts array keep seeing the old contents.
		/// </summary>
		public void AddPayout (double value)
		{
			double[] payoutCopy = m_payouts;
			m_payouts = new double [m_payouts.Length + 1];
			for (int inx = 0; inx < payoutCopy.Length; inx++)
			{
				m_payouts[inx] = payoutCopy[inx];
			}
			m_payouts[m_payouts.Length - 1] = value;
		}

		/// <summary>
		/// For example, {a,b,c} with index 1 gives {a,c}. An index that is out of range drops the
		/// last element, because the loop stops once the shorter array is full. On an empty array,
		/// the negative size throws OverflowException.
		/// </summary>
		public void DeletePayout (int index)
		{
			double[] payoutsCopy = m_payouts;
			m_payouts = new double [m_payouts.Length - 1];
			int tInx = 0;
			for (int inx = 0; inx < payoutsCopy.Length && tInx < m_payouts.Length; inx++)
			{
				if (inx == index)
				{
					continue;
				}
				m_payouts[tInx] = payoutsCopy[inx];
				tInx++;
			}
		}

		/// <summary>
		/// Appends at the end. Level order is not checked against blind sizes.
		/// </summary>
		public void AddLevel (int smallBlind, int bigBlind, int ante)
		{
			Level[] levelsCopy = m_levels;
			m_levels = new Level[m_levels.Length + 1];
			int inx;
			for (inx = 0; inx < levelsCopy.Length; inx++)
			{
				m_levels[inx] = levelsCopy [inx];
			}
			Level level = new Level ();
			level.SmallBlind = smallBlind;
			level.BigBlind = bigBlind;
			level.Ante = ante;
			m_levels[m_levels.Length -1] = level;
		}

		/// <summary>
		/// Same removal rules as DeletePayout, including dropping the last level when the index is
		/// out of range.
		/// </summary>
		public void DeleteLevel (int index)
		{
			Level[] levelsCopy = m_levels;
			m_levels = new Level [m_levels.Length - 1];
			int tInx = 0;
			for (int inx = 0; inx < levelsCopy.Length && tInx < m_levels.Length; inx++)
			{
				if (inx == index)
				{
					continue;
				}
				m_levels[tInx] = levelsCopy[inx];
				tInx++;
			}
		}

		/// <summary>
		/// Writes the counterpart of the XML constructor. siteID, id, the counts and
		/// startingTableCount are always written. chipPayout and match are written only when
		/// non-default. Payouts and Levels elements are written even when empty.
		/// </summary>
		public XmlElement ToElement (XmlDocument doc)
		{
			XmlElement elemStructure = doc.CreateElement (Elem.Structure.ToString());
            elemStructure.SetAttribute(Attr.siteID.ToString(), SiteID);
			elemStructure.SetAttribute (Attr.id.ToString(), ID);
			elemStructure.SetAttribute (Attr.playerCount.ToString(), PlayerCount.ToString());
			elemStructure.SetAttribute (Attr.chipCount.ToString(), ChipCount.ToString());
			elemStructure.SetAttribute ("startingTableCount", StartingTableCount.ToString());
            if (0 != _chipPayout)
            {
                elemStructure.SetAttribute("chipPayout", (100 * _chipPayout).ToString());
            }
            if (0 < m_matchTable.Count)
            {
                StringBuilder sbMatch = new StringBuilder();
                foreach (DictionaryEntry entry in m_matchTable)
                {
                    if (0 < sbMatch.Length)
                    {
                        sbMatch.Append(';');
                    }
                    // Hashtable enumeration order is unspecified, so the pair order in the
                    // attribute can differ from the order it was read in.
                    sbMatch.Append(entry.Key).Append('=').Append(entry.Value);
                }
                elemStructure.SetAttribute(Attr.match.ToString(), sbMatch.ToString());
            }
			XmlElement elemPayouts = doc.CreateElement (Elem.Payouts.ToString());
			foreach (double value in Payouts)
			{
				XmlElement elemPayout = doc.CreateElement (Elem.Payout.ToString());
				// For example, 0.25 is written as "25", matching the 0.01 scaling on read.
				elemPayout.InnerText = ((100*value)).ToString();
				elemPayouts.AppendChild (elemPayout);
			}
			elemStructure.AppendChild (elemPayouts);
			XmlElement elemLevels = doc.CreateElement (Elem.Levels.ToString());

			foreach (Level level in Levels)
			{
				elemLevels.AppendChild (level.ToElement (doc));
			}
			elemStructure.AppendChild (elemLevels);
			return elemStructure;
		}

		public int CompareTo (Object obj)
		{
			// Compares IDs through ToString, case-insensitively, using the current thread's
			// culture. A null obj throws NullReferenceException.
			return String.Compare(ToString(), obj.ToString(), true, System.Threading.Thread.CurrentThread.CurrentCulture);
		}

		/// <summary>
		/// Matches on the exact Level.ToString text, so "10/20" does not find a level with a
		/// positive ante. When nothing matches, the first level is returned, and an empty Levels
		/// array throws IndexOutOfRangeException.
		/// </summary>
		public Level GetLevel (string levelDescription)
		{
			for (IEnumerator iter = Levels.GetEnumerator(); iter.MoveNext();)
			{
				Level level = (Level) iter.Current;
				if (level.ToString() == levelDescription)
				{
					return level;
				}
			}
			return Levels[0];
		}

		public override string ToString ()
		{
			return ID;
		}

		/// <summary>
		/// For example, {0.5,0.25} gives "50,25", and an empty array gives an empty string.
		/// </summary>
		public string PayoutsToString()
		{
			StringBuilder sb = new StringBuilder();
			for (int inx = 0; inx < Payouts.Length; inx++)
			{
				if (0 < inx)
				{
					sb.Append (",");
				}
				sb.Append ((100 * Payouts[inx]).ToString());
			}
			return sb.ToString();
		}
	}
	
    /// <summary>
    /// Marks its values as exclusive, so a property grid offers only the fixed list from 2 through
    /// 10.
    /// </summary>
    public class PlayerCountConverter : Int32Converter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList list = new ArrayList();
            for (int inx = 2; inx <= 10; inx++)
            {
                list.Add(inx);
            }
            return new StandardValuesCollection(list.ToArray(typeof(int)) as int[]);
        }
    }

    /// <summary>
    /// Only string input is checked, and values below 1 are rejected with the property's name.
    /// Other input types go straight to the base converter.
    /// </summary>
    public class ChipCountConverter : Int32Converter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value.GetType() == typeof(string))
            {
                int chipCount = Int32.Parse((string)value);
                if (1 > chipCount)
                {
                    throw new ArgumentOutOfRangeException(context.PropertyDescriptor.Name,
                        "The starting chip count must be greater than 1.");
                }
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
