// The advisor's leak scanners, missing from the repository, written from their callers. Their advice rules
// (which stats are leaks and what to say) are not in the repository: each scanner keeps the results its
// report hands it and gives them back as leaks for the leak list.
using System;
using System.Collections.Generic;
using AFy9ypRxdhDHY81lq77;

internal static class ProcessLeakScanner
{
    internal static readonly List<LeakRecord>[] Results = { new List<LeakRecord>(), new List<LeakRecord>() };
    internal static List<LeakRecord> getLeaks(bool forHero, bool showAllIfNoLeak, ReportFilter site) { return new List<LeakRecord>(Results[forHero ? 0 : 1]); }
}

internal static class FileLeakScanner
{
    internal static readonly List<LeakRecord> Results = new List<LeakRecord>();
    internal static List<LeakRecord> getLeaks(bool showAllIfNoLeak, ReportFilter site) { return new List<LeakRecord>(Results); }
}

/// <summary>The alert panel's results per view (1-8) or table type (9-12).</summary>
internal class NetworkLeakScanner
{
    internal static readonly List<LeakRecord> Results = new List<LeakRecord>();
    internal int Report, HandCount;
    internal double NetTotal, WinPercent;

    internal NetworkLeakScanner(int report, double netTotal, double winPercent) { Report = report; NetTotal = netTotal; WinPercent = winPercent; }

    /// <summary>Keeps each alert row (net total, alert text) of a losing report as a leak.</summary>
    internal static void ShowAlerts(NetworkLeakScanner scanner, List<object[]> rows, bool allSelected, ReportFilter filter)
    {
        Results.RemoveAll(l => l.Code == scanner.Report);
        foreach (object[] row in rows)
            Results.Add(new LeakRecord { Code = scanner.Report, Deviation = (double)row[0], Description = (string)row[1], HandCount = scanner.HandCount, SourceType = 6 });
    }

    internal static List<LeakRecord> getLeaks(bool showAllIfNoLeak, ReportFilter site) { return new List<LeakRecord>(Results); }
}

/// <summary>The report page's result (page 7) per report: its stats against the reference values.</summary>
internal class MemoryLeakScanner
{
    internal static readonly List<LeakRecord> Results = new List<LeakRecord>();
    internal int Report;
    internal double PFR, ThreeBet, BigBlind, CBet, BB100;
    internal List<MeasurementRecord> Hands;

    internal MemoryLeakScanner(int report, double pfr, double threeBet, double bigBlind, double cBet, List<MeasurementRecord> hands)
    {
        Report = report; PFR = pfr; ThreeBet = threeBet; BigBlind = bigBlind; CBet = cBet; Hands = hands;
    }

    /// <summary>Keeps a losing report (BB/100 below zero) as a leak.</summary>
    internal static void SetData(MemoryLeakScanner scanner, bool limit, ReportFilter options)
    {
        Results.RemoveAll(l => l.Code == scanner.Report);
        if (scanner.BB100 < 0) Results.Add(new LeakRecord { Code = scanner.Report, Deviation = scanner.BB100, Description = CalleDor._.Mainf.BuildReportKey(scanner.Report), SourceType = 7 });
    }

    internal static List<LeakRecord> getLeaks(bool showAllIfNoLeak, ReportFilter site) { return new List<LeakRecord>(Results); }
}
