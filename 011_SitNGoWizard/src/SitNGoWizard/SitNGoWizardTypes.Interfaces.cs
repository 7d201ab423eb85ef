using System;
using System.Xml;
using System.Windows.Forms;
using SitNGoWizard.Exporter;

namespace SitNGoWizard
{
    /// <summary>
    /// Lets pages and controls reach the main window without depending on its concrete form class.
    /// </summary>
    public interface IMainForm
    {
        AppOptions AppOptions { get; set; }
        
        void UpdateToolbarState();
        /// <summary>
        /// Renders the given XML through the XSLT transform with the supplied arguments and shows
        /// the result.
        /// </summary>
        void ShowPage(XmlDocument doc, System.Xml.Xsl.XslCompiledTransform transform, System.Xml.Xsl.XsltArgumentList args);
        System.Xml.Xsl.XslCompiledTransform HomePageTransform { get; }
    }

    /// <summary>
    /// Supplies one chart: ComputeData fills data for a key and GetChartSeriesDataModels returns
    /// the series to draw for that same key.
    /// </summary>
    public interface IDataModel
    {
        string Title { get; }
        string ToolTip { get; }
        Game Game { get; set; }
        /// <summary>
        /// When true, the model reads player actions from Game, so changing Game calls for fresh
        /// data.
        /// </summary>
        bool UsesPlayerActions { get; }
        string XAxisLabel { get; }
        string YAxisLabel { get; }
        double XAxisMin { get; }
        double XAxisMax { get; }
        void ResetData();
        /// <summary>
        /// Returns an int count or status for the key; callers should call ResetData first when the
        /// Game changes.
        /// </summary>
        int ComputeData(string key);
        ISeriesDataModel[] GetChartSeriesDataModels(string key);
    }

    /// <summary>
    /// One plotted series indexed by X position; yIndex selects among several Y values at a point.
    /// </summary>
    public interface ISeriesDataModel
    {
        string Name { get; }
        int XCount { get; }
        SeriesType SeriesType { get; }
        System.Drawing.Color SeriesColor { get; }
        bool ShowDataPoints { get; }
        /// <summary>
        /// An empty X index has no value to plot, so GetX and GetY should not be read there.
        /// </summary>
        bool IsEmpty(int xIndex);
        double GetX(int xIndex);
        double GetY(int xIndex, int yIndex);
        string GetToolTip(int xIndex, int yIndex);
        string GetToolTip(double xValue, double[] yValues);
    }
}

namespace SitNGoWizard.Exporter
{
    /// <summary>
    /// Formats a game summary in a particular markup and places it on the clipboard; Bold and Color
    /// wrap text in that markup.
    /// </summary>
    public interface IExporter
    {
        void CopyToClipboard(Options options, Game game);
        string GetSuitString(string suit);
        string Bold(string text);
        string Color(string text, string color);
    }
}
