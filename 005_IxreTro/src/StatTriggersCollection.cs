/*
 * Keeps a list of stat trigger sets and fills it from a single XML config file that it first
 * writes to disk from a built-in default. LoadStatTriggerFiles is the only public entry point. It
 * calls CreateDefaultFile, which writes the hard-coded XML to the Config folder under the
 * application path. It then swaps in a fresh list and loads one StatTriggers object from that same
 * file path. After each successful load the collection holds exactly that one entry, built from
 * the default text that was just written.
 */
using System.Collections.Generic;
using System.IO;


namespace IxreTro
{
    /// <summary>
    /// Holds the loaded trigger sets. Each call to LoadStatTriggerFiles rebuilds the list, so
    /// contents never carry over from one load to the next.
    /// </summary>
    public class StatTriggersCollection
    {
        /// <summary>
        /// Backing list for StatTriggerFiles. It starts empty, so the property returns an empty
        /// list, not null, before any load. LoadStatTriggerFiles replaces this list through the
        /// property and then adds to the field directly. That works only because the setter stores
        /// the new list in this same field.
        /// </summary>
        private List<StatTriggers> statTriggerFiles = new List<StatTriggers>(); // List of StatTrigger objects.
        /// <summary>
        /// The getter returns the live list, not a copy, so callers can add or remove entries
        /// directly. The setter accepts any list, including null. The next LoadStatTriggerFiles
        /// call replaces whatever was assigned here, so outside changes last only until then.
        /// </summary>
        public List<StatTriggers> StatTriggerFiles { get { return statTriggerFiles; } set { statTriggerFiles = value; } }

        /// <summary>
        /// Writes the default file, starts a new list and loads one StatTriggers from the file. Any
        /// exception from writing or reading is not caught here and reaches the caller. If writing
        /// fails, the existing list is left untouched, because the exception is thrown before the
        /// list is replaced.
        /// </summary>
        public void LoadStatTriggerFiles()
        {
            // Must run before the read below, because it creates the file that InitializeFromFile
            // opens. It rewrites the file with the default text on every load, so the set that
            // gets loaded is always the built-in one. Any edits made to the file on disk between
            // loads are replaced.
            CreateDefaultFile();

            // avoid duplicates
            StatTriggerFiles = new List<StatTriggers>();
            // A new StatTriggers is created on every load, so objects from earlier loads are never
            // reused or changed by a reload.
            StatTriggers st = new StatTriggers();
            // This path must match, part for part, the one CreateDefaultFile writes to. If the two
            // drift apart, this call reads a different file from the one just written. The folder
            // comes from CommonFunctions.ApplicationPath() plus "Config", and the file name is
            // "NL6Max.StatTrigger".
            st.InitializeFromFile(Path.Combine(CommonFunctions.ApplicationPath(), "Config", "NL6Max.StatTrigger"));
            // Adds to the list created two lines above, which leaves it with a count of one. In
            // that XML each Stat carries four Range elements. Two high bands are colored DarkRed
            // and two low bands DarkGreen, and the middle band has no range. For 3Bet that gives
            // 0–1.2, 1.2–2.7, then nothing up to 6.9, then 6.9–9.1 and 9.1–100. The Average of 5.6
            // falls inside that gap. Neighboring ranges share an endpoint, such as 1.2 or 9.1.
            statTriggerFiles.Add(st);
        }

        // Create default file.
        private void CreateDefaultFile()
        {
            // Built-in default trigger set for no-limit cash tables of three to six players, as
            // stated by the Rules element. The text is written to disk exactly as it stands, so it
            // must stay well-formed XML. Any Description added with &, < or a double quote must be
            // escaped (&amp;, &lt;, &quot;) or the written file will not parse.
            string DefaultFile = "<StatTrigger>" +
    "\r\n\t<Rules GameType=\"NL\" Cash=\"Y\" MinPlayers=\"3\" MaxPlayers=\"6\" />" +
    "\r\n\t<Stats>" +

    "\r\n\t\t<Stat Name=\"3Bet\" Description=\"3Bet%\" Average=\"5.6\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"9.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High 3Bet%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"6.9\" MaxVal=\"9.1\" Color=\"DarkRed\" Description=\"High 3Bet%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"1.2\" MaxVal=\"2.7\" Color=\"DarkGreen\" Description=\"Low 3Bet%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"1.2\" Color=\"DarkGreen\" Description=\"VERY Low 3Bet%\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +

    "\r\n\t\t<Stat Name=\"Squeeze\" Description=\"Squeeze%\" Average=\"5.1\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"9.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Squeeze%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"6.7\" MaxVal=\"9.6\" Color=\"DarkRed\" Description=\"High Squeeze%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0.2\" MaxVal=\"2.1\" Color=\"DarkGreen\" Description=\"Low Squeeze%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"0.2\" Color=\"DarkGreen\" Description=\"VERY Low Squeeze%\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +

    "\r\n\t\t<Stat Name=\"FoldTo3Bet\" Description=\"Fold to 3Bet%\" Average=\"55.8\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"71.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"65.8\" MaxVal=\"71.3\" Color=\"DarkRed\" Description=\"High Fold to 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"31.0\" MaxVal=\"41.0\" Color=\"DarkGreen\" Description=\"Low Fold to 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"31.0\" Color=\"DarkGreen\" Description=\"VERY Low Fold to 3Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +

    "\r\n\t\t<Stat Name=\"Raise3Bet\" Description=\"Raise 3Bet%\" Average=\"10.7\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"21.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"15.6\" MaxVal=\"21.0\" Color=\"DarkRed\" Description=\"High Raise 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"2.8\" MaxVal=\"5.2\" Color=\"DarkGreen\" Description=\"Low Raise 3Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"2.8\" Color=\"DarkGreen\" Description=\"VERY Low Raise 3Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +

    "\r\n\t\t<Stat Name=\"FoldTo4Bet\" Description=\"Fold to 4Bet%\" Average=\"37.4\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"46.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"40.9\" MaxVal=\"46.7\" Color=\"DarkRed\" Description=\"High Fold to 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"31.2\" MaxVal=\"34.4\" Color=\"DarkGreen\" Description=\"Low Fold to 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"31.2\" Color=\"DarkGreen\" Description=\"VERY Low Fold to 4Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +

    "\r\n\t\t<Stat Name=\"Raise4Bet\" Description=\"Raise 4Bet%\" Average=\"20.3\" ProRateSample=\"30\"  Category=\"PREFLOP\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"25.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"22.2\" MaxVal=\"25.3\" Color=\"DarkRed\" Description=\"High Raise 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"16.2\" MaxVal=\"18.2\" Color=\"DarkGreen\" Description=\"Low Raise 4Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"16.2\" Color=\"DarkGreen\" Description=\"VERY Low Raise 4Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"AggFactor\" Description=\"Agg Factor\" Average=\"2.52\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"4.70\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Agg\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"3.54\" MaxVal=\"4.70\" Color=\"DarkRed\" Description=\"High Agg\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"1.32\" MaxVal=\"1.82\" Color=\"DarkGreen\" Description=\"Low Agg\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"1.32\" Color=\"DarkGreen\" Description=\"VERY Low Agg\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"AggPct\" Description=\"Agg%\" Average=\"31.9\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"42.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Agg%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"37.1\" MaxVal=\"42.5\" Color=\"DarkRed\" Description=\"High Agg%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"22.0\" MaxVal=\"27.0\" Color=\"DarkGreen\" Description=\"Low Agg%\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"22.0\" Color=\"DarkGreen\" Description=\"VERY Low Agg%\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"W$SF\" Description=\"W$SF%\" Average=\"42.5\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"50.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High W$SF\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"46.4\" MaxVal=\"50.5\" Color=\"DarkRed\" Description=\"High W$SF\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"35.4\" MaxVal=\"38.7\" Color=\"DarkGreen\" Description=\"Low W$SF\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"35.4\" Color=\"DarkGreen\" Description=\"VERY Low W$SF\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"WTSD\" Description=\"WTSD%\" Average=\"26.9\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"36.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High WTSD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"30.5\" MaxVal=\"36.0\" Color=\"DarkRed\" Description=\"High WTSD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"20.6\" MaxVal=\"23.3\" Color=\"DarkGreen\" Description=\"Low WTSD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"20.6\" Color=\"DarkGreen\" Description=\"VERY Low WTSD\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"W$SD\" Description=\"W$SD%\" Average=\"50.6\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"59.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High W$SD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"54.9\" MaxVal=\"59.7\" Color=\"DarkRed\" Description=\"High W$SD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"40.6\" MaxVal=\"45.5\" Color=\"DarkGreen\" Description=\"Low W$SD\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"40.6\" Color=\"DarkGreen\" Description=\"VERY Low W$SD\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"FlopCBet\" Description=\"Flop CBet%\" Average=\"70.9\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"88.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"80.1\" MaxVal=\"88.4\" Color=\"DarkRed\" Description=\"High Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"46.3\" MaxVal=\"58.9\" Color=\"DarkGreen\" Description=\"Low Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"46.3\" Color=\"DarkGreen\" Description=\"VERY Low Flop CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"TurnCBet\" Description=\"Turn CBet%\" Average=\"44.5\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"61.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"51.8\" MaxVal=\"61.4\" Color=\"DarkRed\" Description=\"High Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"32.1\" MaxVal=\"39.1\" Color=\"DarkGreen\" Description=\"Low Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"32.1\" Color=\"DarkGreen\" Description=\"VERY Low Turn CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"RiverCBet\" Description=\"River CBet%\" Average=\"54.7\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"60.9\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"57.0\" MaxVal=\"60.9\" Color=\"DarkRed\" Description=\"High River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"48.7\" MaxVal=\"52.5\" Color=\"DarkGreen\" Description=\"Low River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"48.7\" Color=\"DarkGreen\" Description=\"VERY Low River CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"FoldFlopCBet\" Description=\"Fold to Flop CBet%\" Average=\"52.2\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"67.2\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"60.4\" MaxVal=\"67.2\" Color=\"DarkRed\" Description=\"High Fold to Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"37.4\" MaxVal=\"45.1\" Color=\"DarkGreen\" Description=\"Low Fold to Flop CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"37.4\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Flop CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"FoldTurnCBet\" Description=\"Fold to Turn CBet%\" Average=\"37.0\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"45.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"40.1\" MaxVal=\"45.5\" Color=\"DarkRed\" Description=\"High Fold to Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"28.8\" MaxVal=\"33.4\" Color=\"DarkGreen\" Description=\"Low Fold to Turn CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"28.8\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Turn CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"FoldRiverCBet\" Description=\"Fold to River CBet%\" Average=\"42.9\" ProRateSample=\"30\"  Category=\"GENERAL\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"46.9\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"44.3\" MaxVal=\"46.9\" Color=\"DarkRed\" Description=\"High Fold to River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"39.5\" MaxVal=\"41.1\" Color=\"DarkGreen\" Description=\"Low Fold to River CBet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"39.5\" Color=\"DarkGreen\" Description=\"VERY Low Fold to River CBet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\r\n" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.Bet\" Average=\"70.6\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"88.2\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"80.4\" MaxVal=\"88.2\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"44.7\" MaxVal=\"58.0\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"44.7\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.BetInPosition\" Average=\"72.5\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"91.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"83.3\" MaxVal=\"91.0\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"46.7\" MaxVal=\"60.0\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"46.7\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.BetFold\" Average=\"45.4\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"63.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"53.6\" MaxVal=\"63.0\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"24.1\" MaxVal=\"34.1\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"24.1\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.BetRaise\" Average=\"16.8\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"32.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.4\" MaxVal=\"32.5\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"4.5\" MaxVal=\"9.3\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"4.5\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.CheckFold\" Average=\"68.9\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"88.9\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"79.1\" MaxVal=\"88.9\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"44.5\" MaxVal=\"56.7\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"44.5\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.CheckRaise\" Average=\"7.3\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"20.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"11.5\" MaxVal=\"20.4\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0.5\" MaxVal=\"2.9\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"0.5\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.Fold\" Average=\"40.9\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"57.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"48.9\" MaxVal=\"57.5\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.1\" MaxVal=\"31.3\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"23.1\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.Raise\" Average=\"28.5\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"47.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"36.4\" MaxVal=\"47.8\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"11.5\" MaxVal=\"18.9\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"11.5\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.RaiseFold\" Average=\"25.3\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"37.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"31.4\" MaxVal=\"37.7\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"16.4\" MaxVal=\"19.0\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"16.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as PFR.RaiseRaise\" Average=\"14.9\" ProRateSample=\"30\"  Category=\"Flop as PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"23.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"18.2\" MaxVal=\"23.8\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"7.4\" MaxVal=\"10.4\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"7.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.Bet\" Average=\"17.3\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"39.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"24.6\" MaxVal=\"39.8\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"5.4\" MaxVal=\"9.5\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"5.4\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.BetInPosition\" Average=\"46.7\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"71.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"58.7\" MaxVal=\"71.4\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"22.7\" MaxVal=\"34.3\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"22.7\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.BetFold\" Average=\"40.9\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"59.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"49.6\" MaxVal=\"59.3\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.8\" MaxVal=\"32.3\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"23.8\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.BetRaise\" Average=\"12.3\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"26.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"16.7\" MaxVal=\"26.1\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"1.8\" MaxVal=\"4.9\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"1.8\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.CheckFold\" Average=\"58.4\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"75.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"67.8\" MaxVal=\"75.6\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"40.0\" MaxVal=\"48.8\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"40.0\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.CheckRaise\" Average=\"12.6\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"24.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"17.9\" MaxVal=\"24.7\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"2.7\" MaxVal=\"6.6\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"2.7\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.Fold\" Average=\"50.0\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"65.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"58.0\" MaxVal=\"65.6\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"32.4\" MaxVal=\"40.9\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"32.4\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.Raise\" Average=\"15.0\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"28.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"21.3\" MaxVal=\"28.3\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"3.9\" MaxVal=\"8.6\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"3.9\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.RaiseFold\" Average=\"28.5\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"44.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"35.7\" MaxVal=\"44.3\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"16.4\" MaxVal=\"21.4\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"16.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs PFR.RaiseRaise\" Average=\"18.2\" ProRateSample=\"30\" Category=\"Flop vs PFR\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"31.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.6\" MaxVal=\"31.4\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"10.0\" MaxVal=\"12.7\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"10.0\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.Bet\" Average=\"27.8\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"52.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"36.8\" MaxVal=\"52.1\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"12.4\" MaxVal=\"18.8\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"12.4\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.BetInPosition\" Average=\"43.1\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"74.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"56.3\" MaxVal=\"74.0\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"17.9\" MaxVal=\"27.1\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"17.9\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.BetFold\" Average=\"37.8\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"55.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"45.5\" MaxVal=\"55.0\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.8\" MaxVal=\"29.6\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"23.8\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.BetRaise\" Average=\"10.4\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"23.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"15.2\" MaxVal=\"23.8\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"1.6\" MaxVal=\"4.7\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"1.6\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.CheckFold\" Average=\"83.7\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"97.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"93.9\" MaxVal=\"97.6\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"56.7\" MaxVal=\"70.6\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"56.7\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.CheckRaise\" Average=\"2.6\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"9.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"4.9\" MaxVal=\"9.4\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0.1\" MaxVal=\"0.3\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"0.1\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.Fold\" Average=\"63.4\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"85.4\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"76.9\" MaxVal=\"85.4\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"36.8\" MaxVal=\"49.3\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"36.8\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.Raise\" Average=\"9.2\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"20.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"13.5\" MaxVal=\"20.5\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0.1\" MaxVal=\"3.9\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"0.1\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.RaiseFold\" Average=\"21.2\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"33.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"25.9\" MaxVal=\"33.8\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"13.8\" MaxVal=\"15.9\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"13.8\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Limped Flop.RaiseRaise\" Average=\"19.9\" ProRateSample=\"30\" Category=\"Limped Flop\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"27.9\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"24.9\" MaxVal=\"27.9\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"13.9\" MaxVal=\"14.9\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"13.9\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.Bet\" Average=\"72.5\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"91.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"84.0\" MaxVal=\"91.5\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"52.3\" MaxVal=\"63.3\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"52.3\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.BetInPosition\" Average=\"71.9\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"88.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"80.3\" MaxVal=\"88.6\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"53.8\" MaxVal=\"64.6\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"53.8\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.BetFold\" Average=\"38.5\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"53.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"46.2\" MaxVal=\"53.8\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"26.2\" MaxVal=\"33.1\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"26.2\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.BetRaise\" Average=\"21.9\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"38.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"30.5\" MaxVal=\"38.3\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"8.8\" MaxVal=\"14.9\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"8.8\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.CheckFold\" Average=\"50.2\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"67.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"57.7\" MaxVal=\"67.6\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"35.0\" MaxVal=\"42.7\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"35.0\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.CheckRaise\" Average=\"20.8\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"35.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"25.6\" MaxVal=\"35.0\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"10.4\" MaxVal=\"14.5\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"10.4\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.Fold\" Average=\"28.3\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"40.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"34.8\" MaxVal=\"40.5\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"19.1\" MaxVal=\"22.7\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"19.1\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop as 3Bet.Raise\" Average=\"34.6\" ProRateSample=\"30\"  Category=\"Flop as 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"46.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"41.0\" MaxVal=\"46.0\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"22.5\" MaxVal=\"28.7\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"22.5\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.Bet\" Average=\"16.6\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"36.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"24.2\" MaxVal=\"36.7\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"4.9\" MaxVal=\"10.0\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"4.9\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.BetInPosition\" Average=\"36.6\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"52.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"43.8\" MaxVal=\"52.5\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"21.8\" MaxVal=\"28.3\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"21.8\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.BetFold\" Average=\"38.8\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"51.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"46.3\" MaxVal=\"51.3\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"29.1\" MaxVal=\"32.1\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"29.1\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.BetRaise\" Average=\"16.2\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"26.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"17.3\" MaxVal=\"26.3\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"8.9\" MaxVal=\"11.3\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"8.9\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.CheckFold\" Average=\"54.1\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"68.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"61.6\" MaxVal=\"68.1\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"39.1\" MaxVal=\"47.4\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"39.1\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.CheckRaise\" Average=\"18.1\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"30.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.5\" MaxVal=\"30.6\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"8.1\" MaxVal=\"12.6\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"8.1\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.Fold\" Average=\"47.8\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"63.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"55.8\" MaxVal=\"63.6\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"31.7\" MaxVal=\"40.8\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"31.7\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.Raise\" Average=\"17.8\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"32.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.3\" MaxVal=\"32.0\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"7.4\" MaxVal=\"12.1\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"7.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.RaiseFold\" Average=\"20.7\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"35.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"29.5\" MaxVal=\"35.5\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"12.4\" MaxVal=\"15.5\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"12.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Flop vs 3Bet.RaiseRaise\" Average=\"8.6\" ProRateSample=\"30\"  Category=\"Flop vs 3Bet\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"11.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"11.0\" MaxVal=\"11.5\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"4.7\" MaxVal=\"5.6\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"4.7\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.Bet\" Average=\"35.2\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"53.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"42.9\" MaxVal=\"53.7\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"22.9\" MaxVal=\"28.7\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"22.9\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.BetInPosition\" Average=\"42.1\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"65.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"52.6\" MaxVal=\"65.3\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"26.4\" MaxVal=\"33.8\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"26.4\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.BetFold\" Average=\"34.0\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"51.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"42.1\" MaxVal=\"51.8\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"18.2\" MaxVal=\"25.3\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"18.2\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.BetRaise\" Average=\"12.8\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"25.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"17.7\" MaxVal=\"25.0\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"3.2\" MaxVal=\"6.9\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"3.2\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.CheckFold\" Average=\"59.9\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"77.6\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"69.2\" MaxVal=\"77.6\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"36.8\" MaxVal=\"46.9\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"36.8\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.CheckRaise\" Average=\"8.3\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"18.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"12.5\" MaxVal=\"18.0\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"1.7\" MaxVal=\"4.3\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"1.7\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.Fold\" Average=\"49.2\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"64.5\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"56.5\" MaxVal=\"64.5\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"30.8\" MaxVal=\"39.1\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"30.8\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.Raise\" Average=\"11.9\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"22.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"16.1\" MaxVal=\"22.1\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"4.2\" MaxVal=\"7.5\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"4.2\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.RaiseFold\" Average=\"18.2\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"31.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.6\" MaxVal=\"31.8\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"10.4\" MaxVal=\"12.7\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"10.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"Turn.RaiseRaise\" Average=\"15.9\" ProRateSample=\"30\" Category=\"Turn\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"25.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"20.3\" MaxVal=\"25.3\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"8.7\" MaxVal=\"11.1\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"8.7\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.Bet\" Average=\"33.5\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"55.3\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"43.1\" MaxVal=\"55.3\" Color=\"DarkRed\" Description=\"High Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"20.6\" MaxVal=\"26.1\" Color=\"DarkGreen\" Description=\"Low Bet\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"20.6\" Color=\"DarkGreen\" Description=\"VERY Low Bet\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.BetInPosition\" Average=\"34.8\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"55.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"44.4\" MaxVal=\"55.7\" Color=\"DarkRed\" Description=\"High Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"19.5\" MaxVal=\"26.3\" Color=\"DarkGreen\" Description=\"Low Bet IP\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"19.5\" Color=\"DarkGreen\" Description=\"VERY Low Bet IP\" />" +
    "\r\n\t\t\t</Ranges>\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.BetFold\" Average=\"39.6\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"57.8\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"47.7\" MaxVal=\"57.8\" Color=\"DarkRed\" Description=\"High Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"23.9\" MaxVal=\"31.3\" Color=\"DarkGreen\" Description=\"Low Fold to Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"23.9\" Color=\"DarkGreen\" Description=\"VERY Low Fold to Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.BetRaise\" Average=\"8.2\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"16.2\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"11.1\" MaxVal=\"16.2\" Color=\"DarkRed\" Description=\"High Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"2.5\" MaxVal=\"4.5\" Color=\"DarkGreen\" Description=\"Low Bet Reraise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"2.5\" Color=\"DarkGreen\" Description=\"VERY Low Bet Reraise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.CheckFold\" Average=\"65.1\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"84.0\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"75.0\" MaxVal=\"84.0\" Color=\"DarkRed\" Description=\"High Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"44.0\" MaxVal=\"54.8\" Color=\"DarkGreen\" Description=\"Low Check Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"44.0\" Color=\"DarkGreen\" Description=\"VERY Low Check Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.CheckRaise\" Average=\"3.4\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"11.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"5.9\" MaxVal=\"11.1\" Color=\"DarkRed\" Description=\"High Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0.1\" MaxVal=\"0.3\" Color=\"DarkGreen\" Description=\"Low Check Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"0.1\" Color=\"DarkGreen\" Description=\"VERY Low Check Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.Fold\" Average=\"54.2\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"69.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"61.7\" MaxVal=\"69.1\" Color=\"DarkRed\" Description=\"High Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"37.2\" MaxVal=\"45.5\" Color=\"DarkGreen\" Description=\"Low Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"37.2\" Color=\"DarkGreen\" Description=\"VERY Low Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.Raise\" Average=\"10.9\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"22.2\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"15.5\" MaxVal=\"22.2\" Color=\"DarkRed\" Description=\"High Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"3.3\" MaxVal=\"6.9\" Color=\"DarkGreen\" Description=\"Low Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"3.3\" Color=\"DarkGreen\" Description=\"VERY Low Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.RaiseFold\" Average=\"15.8\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"26.1\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"21.9\" MaxVal=\"26.1\" Color=\"DarkRed\" Description=\"High Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"11.1\" MaxVal=\"11.9\" Color=\"DarkGreen\" Description=\"Low Raise Fold\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"11.1\" Color=\"DarkGreen\" Description=\"VERY Low Raise Fold\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\t\t<Stat Name=\"River.RaiseRaise\" Average=\"12.9\" ProRateSample=\"30\" Category=\"River\" >" +
    "\r\n\t\t\t<Ranges>" +
    "\r\n\t\t\t\t<Range MinVal=\"21.7\" MaxVal=\"100\" Color=\"DarkRed\" Description=\"VERY High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"18.7\" MaxVal=\"21.7\" Color=\"DarkRed\" Description=\"High Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"8.4\" MaxVal=\"9.7\" Color=\"DarkGreen\" Description=\"Low Raise Raise\" />" +
    "\r\n\t\t\t\t<Range MinVal=\"0\" MaxVal=\"8.4\" Color=\"DarkGreen\" Description=\"VERY Low Raise Raise\" />" +
    "\r\n\t\t\t</Ranges>\t\t" +
    "\r\n\t\t</Stat>" +
    "\r\n\r\n" +
    "\r\n\t</Stats>" +
"\r\n</StatTrigger>\t";


            // File.WriteAllText creates the file, or overwrites it if it already exists. It writes
            // UTF-8 without a byte-order mark. It does not create folders, so a missing Config
            // directory makes it throw DirectoryNotFoundException. That exception, like an
            // IOException from a locked file, propagates up through LoadStatTriggerFiles, and the
            // list is not reloaded. The output keeps the CR LF line breaks and tabs embedded in
            // the string, plus the trailing tab after the closing root tag.
            File.WriteAllText(Path.Combine(CommonFunctions.ApplicationPath(), "Config", "NL6Max.StatTrigger"), DefaultFile);
        }
    }
}
