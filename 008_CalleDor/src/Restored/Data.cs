// The advisor's own data classes, missing from the repository, written from their callers: the report
// filter, leak records, filter results, the XML report store, report measurements and hand actions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Npgsql;
using PokerHandHistory;
using StringLookup;

namespace AFy9ypRxdhDHY81lq77
{
    /// <summary>Which hands a report covers: the hero or the opponents, one position (or all), and a period.</summary>
    internal class ReportFilter
    {
        internal bool IsHero;
        internal int PositionId;
        internal bool IsAll;
        internal bool AllDates;
        internal DateTime StartDate, EndDate;
        internal string Name;
        internal bool Tournaments;

        internal static ReportFilter Create(bool allDates, DateTime start, DateTime end, string name, bool isHero, bool tournaments)
        {
            return new ReportFilter { AllDates = allDates, StartDate = start, EndDate = end, Name = name, IsHero = isHero, Tournaments = tournaments, IsAll = allDates };
        }

        /// <summary>The store element name of this filter (hero/opponent and position).</summary>
        internal string Key { get { return (IsHero ? "hero" : "opp") + "_pos" + PositionId; } }
    }
}

internal class LeakRecord
{
    internal enum LeakCategory { Preflop, Postflop, Filters, General, Close_Tags }

    internal List<string> StatNames = new List<string>();
    internal List<string> Advices = new List<string>();
    internal string Description, Comment, Street;
    internal double Deviation, PreviousDeviation;
    internal double AverageCallAmount, AverageCallRate;
    internal int HandCount, SourceType, Code, Step;
    internal bool showAllIfNoLeak;
    internal bool Active;
    private string statKey, leakType = "";

    internal void SetStatKey(string key) { statKey = key; }
    internal string GetStatKey() { return statKey; }
    internal void SetStreet(string street) { Street = street; }
    internal void setLeakType(string type) { leakType = type; }
    internal string getLeakType() { return leakType; }
    /// <summary>The error of the stat against its range: below zero is a leak.</summary>
    internal double getErr() { return Deviation; }

    internal LeakCategory getLeakGroupType()
    {
        if (SourceType == 8) return LeakCategory.Filters;
        if (Street == null) return LeakCategory.General;
        return Street == Logger2.GetStreetName(1) ? LeakCategory.Preflop : LeakCategory.Postflop;
    }

    /// <summary>Marks the leaks shown: every leak, or only those with an error when not showing all.</summary>
    internal static void checkAllLeakActive(List<LeakRecord> leaks, bool showAllIfNoLeak, AFy9ypRxdhDHY81lq77.ReportFilter site)
    {
        foreach (LeakRecord leak in leaks) leak.Active = showAllIfNoLeak || leak.getErr() < 0;
    }
}

/// <summary>One leak filter's result: its stat against the range, and the hands it matched.</summary>
internal class FilterData
{
    internal static event EventHandler FilterProcessed;

    internal string Name, Description, Notes, StatKey;
    internal double Value, Deviation, PreviousDeviation, LowerBound, UpperBound, Score;
    internal int SampleSize;
    internal double EquityTotal, AllInCount, WinRate;
    internal List<PokerHand> Hands = new List<PokerHand>();
    internal List<string> HandIds;

    internal double AverageEquity { get { return AllInCount == 0 ? 0 : EquityTotal / AllInCount; } }

    public override string ToString() { return Name; }

    /// <summary>
    /// The leak filters of one category (0-3). Their definitions (the 19 filters with their ranges and SQL)
    /// are not in the repository, so no filter runs and the category comes back empty.
    /// </summary>
    internal static List<FilterData> Calculate(int category, AFy9ypRxdhDHY81lq77.ReportFilter filter, bool randomChecked, bool holeCardsAll, bool stakesAll, string tableType, bool tableTypeAll, DateTime startDate, DateTime endDate, int maxHands)
    {
        return new List<FilterData>();
    }

    internal static void OnFilterProcessed(FilterData data) { FilterProcessed?.Invoke(data, EventArgs.Empty); }
}

/// <summary>The advisor's XML report (results per filter and step), kept in one file.</summary>
internal static class ReportStore
{
    internal static string FilePath = Path.Combine(Path.GetTempPath(), "ZalvoTraReport.xml");
    private static XmlDocument document;
    private static AFy9ypRxdhDHY81lq77.ReportFilter selected;

    internal static XmlDocument LoadDocument()
    {
        if (document == null) Reload();
        return document;
    }

    internal static void Reload()
    {
        document = new XmlDocument();
        document.XmlResolver = null;
        if (File.Exists(FilePath)) document.Load(FilePath);
        else document.AppendChild(document.CreateElement("report"));
    }

    internal static void SaveDocument(XmlDocument doc)
    {
        document = doc;
        doc.Save(FilePath);
    }

    internal static XmlElement AppendElement(XmlDocument doc, XmlElement parent, string name)
    {
        return (XmlElement)parent.AppendChild(doc.CreateElement(name));
    }

    internal static XmlElement GetOrCreateElement(XmlDocument doc, XmlElement parent, string name, bool clear)
    {
        XmlElement element = GetChildElement(parent, name) ?? AppendElement(doc, parent, name);
        if (clear) element.InnerXml = "";
        return element;
    }

    internal static XmlElement GetChildElement(XmlElement parent, string name)
    {
        foreach (XmlNode node in parent.ChildNodes)
            if (node is XmlElement e && e.Name == name) return e;
        return null;
    }

    /// <summary>The child named name whose attribute holds value.</summary>
    internal static XmlElement FindChildByValue(XmlElement parent, string name, string attribute, object value)
    {
        foreach (XmlNode node in parent.ChildNodes)
            if (node is XmlElement e && e.Name == name && e.GetAttribute(StringTable.Get(451556)) == value.ToString()) return e;
        return null;
    }

    /// <summary>The value attribute of the child named name.</summary>
    internal static string ReadValue(XmlElement parent, string name, string attribute)
    {
        XmlElement e = GetChildElement(parent, name);
        return e.GetAttribute(StringTable.Get(451556));
    }

    internal static void SelectFilter(AFy9ypRxdhDHY81lq77.ReportFilter filter) { selected = filter; }

    internal static XmlElement FindFilterElement(XmlDocument doc, AFy9ypRxdhDHY81lq77.ReportFilter filter)
    {
        return GetChildElement(doc.DocumentElement, filter.Key);
    }

    internal static XmlElement GetFilterElement(XmlDocument doc, AFy9ypRxdhDHY81lq77.ReportFilter filter)
    {
        return GetOrCreateElement(doc, doc.DocumentElement, filter.Key, false);
    }
}

/// <summary>One report row: the player's stats for a report query.</summary>
internal class MeasurementRecord
{
    internal string hand;
    internal double VPIP, PFR_NOLIMPS, f_3BET_PRE_FACING, STEALING, FOLD_TO_STEAL, FOLD_TO_R_CHECK, FLOP_C_BET, BB_BLIND, BB100;

    /// <summary>One query per report page. The report SQL is not in the repository: each query is empty.</summary>
    internal static string[] BuildQueries(AFy9ypRxdhDHY81lq77.ReportFilter options, string playerName, bool tournaments, DateTime start, DateTime end)
    {
        return new string[CalleDor._.Mainf.LoadedPages == null ? 0 : CalleDor._.Mainf.LoadedPages.Length];
    }

    internal static List<MeasurementRecord> Load(string query)
    {
        List<MeasurementRecord> list = new List<MeasurementRecord>();
        DataAccess2.PostgresGateway gateway = new DataAccess2.PostgresGateway();
        NpgsqlDataReader r = gateway.ExecuteReader(query);
        while (r.Read())
        {
            list.Add(new MeasurementRecord
            {
                hand = r["hand"].ToString(), VPIP = Num(r, "VPIP"), PFR_NOLIMPS = Num(r, "PFR_NOLIMPS"), f_3BET_PRE_FACING = Num(r, "f_3BET_PRE_FACING"),
                STEALING = Num(r, "STEALING"), FOLD_TO_STEAL = Num(r, "FOLD_TO_STEAL"), FOLD_TO_R_CHECK = Num(r, "FOLD_TO_R_CHECK"),
                FLOP_C_BET = Num(r, "FLOP_C_BET"), BB_BLIND = Num(r, "BB_BLIND"), BB100 = Num(r, "BB100")
            });
        }
        r.Close();
        gateway.CloseConnection();
        return list;
    }

    private static double Num(NpgsqlDataReader r, string column) { return r[column] is DBNull ? 0 : Convert.ToDouble(r[column]); }
}

/// <summary>One action of a hand, for the replayer.</summary>
internal class ActionRecord
{
    internal class ActionDetail { internal string Player = "", Type = "", Amount = "", Cards = ""; }

    internal int Number;
    internal ActionDetail Detail = new ActionDetail();

    internal static List<ActionRecord> LoadForHand(string handId)
    {
        List<ActionRecord> list = new List<ActionRecord>();
        DataAccess2.PostgresGateway gateway = new DataAccess2.PostgresGateway();
        gateway.Connection.Open();
        NpgsqlCommand cmd = new NpgsqlCommand("SELECT * FROM \"PokerHandAction\" WHERE \"PokerHand_ID\" = @id ORDER BY \"ActionNumber\"", gateway.Connection);
        cmd.Parameters.AddWithValue("id", long.Parse(handId));
        using (NpgsqlDataReader r = cmd.ExecuteReader())
            while (r.Read())
                list.Add(new ActionRecord { Number = Convert.ToInt32(r["ActionNumber"]), Detail = new ActionDetail { Player = r["Player"].ToString(), Type = r["ActionType"].ToString(), Amount = r["Amount"].ToString(), Cards = r["Cards"].ToString() } });
        gateway.CloseConnection();
        return list;
    }
}
