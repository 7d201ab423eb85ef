using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using log4net;
using SitNGoWizard.General;
using SitNGoWizard.General.Interfaces;
using SitNGoWizard.Data;

namespace SitNGoWizard.OpponentModel
{
  /// <summary>
  /// Singleton instance for querying and updating Statistics Database.
  /// </summary>
  public class TournamentStatsManager
  {
    /// <summary>
    /// Logger instance.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(typeof(TournamentStatsManager));

    /// <summary>
    /// Statistics Version.
    /// </summary>
    private const int VERSION = 1;

    /// <summary>
    /// Singleton instance.
    /// </summary>
    private static TournamentStatsManager _instance = null;

    #region Singleton Instance

    /// <summary>
    /// Private constructor.
    /// </summary>
    private TournamentStatsManager()
    {
    }

    /// <summary>
    /// StatisticsManager singleton instance.
    /// </summary>
    public static TournamentStatsManager Instance
    {
      get
      {
        if (null == _instance)
        {
          _instance = new TournamentStatsManager();
        }

        return _instance;
      }
    }

    /// <summary>
    /// Open the statistics database.
    /// </summary>
    /// <param name="databaseFileName">database file name</param>
    public void OpenDatabase(string databaseFileName)
    {
      // Create a database instance here.
      _database = new SQLiteDatabaseConnection();
      // Tables are created on every open; each statement uses IF NOT EXISTS, so an existing
      // database keeps its schema and data.
      Database.Open(databaseFileName);
      CreateTables();
    }

    #endregion Singleton Instance

    #region Properties

    /// <summary>
    /// Database.
    /// </summary>
    private IDatabaseConnection _database;
    /// <summary>
    /// Database access.
    /// </summary>
    public IDatabaseConnection Database { get { return _database; } }

    /// <summary>
    /// License ID.
    /// </summary>
    private int _licenseID;
    /// <summary>
    /// LicenseID.
    /// </summary>
    private int LicenseID { get { return _licenseID; } set { _licenseID = value; } }

    /// <summary>
    /// Last Tournament ID.
    /// </summary>
    private int _lastTournamentID = 0;
    /// <summary>
    /// Next Tournament ID.
    /// </summary>
    private int NextTournamentID
    {
      get
      {
        if (0 >= _lastTournamentID)
        {
          // The first call seeds the counter from MAX(ID) in the database, and QueryInt falls back
          // to 0 on an empty table, so the first ID is 1. Later calls count up in memory without
          // querying again. For example, MAX(ID)=41 gives 42, then 43.
          _lastTournamentID = _database.QueryInt("SELECT MAX(ID) FROM Tournament;", 0);
        }

        // An ID is used up when it is read, even if the row that would carry it is never inserted.
        _lastTournamentID += 1;

        return _lastTournamentID;
      }
    }

    /// <summary>
    /// Last Game ID.
    /// </summary>
    private int _lastGameID = 0;
    /// <summary>
    /// Next Game ID.
    /// </summary>
    private int NextGameID
    {
      get
      {
        if (0 >= _lastGameID)
        {
          // This works like NextTournamentID: the counter is seeded from MAX(ID) of Game once,
          // then incremented in memory.
          _lastGameID = _database.QueryInt("SELECT MAX(ID) FROM Game;", 0);
        }

        _lastGameID += 1;

        return _lastGameID;
      }
    }

    /// <summary>
    /// Root data folder where statistics database and session info is saved.
    /// </summary>
    private string _rootDataFolder = string.Empty;
    /// <summary>
    /// Root data folder where statistics database is stored.
    /// </summary>
    private string RootDataFolder { get { return _rootDataFolder; } set { _rootDataFolder = value; } }

    /// <summary>
    /// File uploaded by the current thread.
    /// </summary>
    private string _uploadFileName = string.Empty;

    #endregion
    #region Worker Thread
    /// <summary>
    /// Upload a file to the web server.
    /// </summary>
    /// <param name="fileName"></param>
    public void UploadFile(string fileName)
    {
      // upload the file.
      _uploadFileName = fileName;
      // DoWork reads _uploadFileName when the thread runs, not when it starts, so the field must
      // still name this file until the thread has read it.
      System.Threading.Thread job = new System.Threading.Thread(TournamentStatsManager.Instance.DoWork);
      job.Start();
    }

    /// <summary>
    /// Start of the upload thread.
    /// </summary>
    private void DoWork()
    {
      // Every exception is caught and logged here, because an unhandled exception on a background
      // thread ends the whole process.
      try
      {
        // Upload the file.
        FileUtil.UploadFileToWebServer(_uploadFileName, "statistics@stats-upload.example", "PASSWORD_PLACEHOLDER", true);
      }
      catch (Exception ex)
      {
        log.Warn(ex.Message);
      }
      finally
      {
        // delete the file even if the upload failed.
        try
        {
          // The local file is removed whether or not the upload succeeded, so the caller must not
          // rely on it afterwards.
          File.Delete(_uploadFileName);
        }
        catch (Exception ex)
        {
          log.Warn(ex.Message);
        }
      }
    }

    #endregion
    #region Save
    /// <summary>
    /// Save the tournament in the specified xml file.
    /// </summary>
    /// <param name="tournament">tournament to be saved</param>
    /// <param name="fileName">save to filename</param>
    /// <param name="compress">True causes XML file to be compressed.</param>
    public void Save(ITournament tournament,
                     string fileName,
                     bool compress)
    {

      // create the xml doc and root node.
      var doc = XmlUtil.CreateXmlDocument(XmlUtil.Elem.table.ToString());
      var root = XmlUtil.GetRootElement(doc);

      // convert the array of payouts to a comma-seperated string.
      var payoutText = new StringBuilder();
      foreach (var p in tournament.Payouts)
      {
        // Each payout is cast to int, so fractions are truncated: 50, 30, 20 gives "50,30,20", and
        // 33.3 gives "33".
        int index = (int)p;
        // The separator goes before every item except the first, so there is no leading or
        // trailing comma.
        if (0 < payoutText.Length) { payoutText.Append(","); }
        payoutText.Append(index.ToString());
      }

      // set attributes on the root.
      root.SetAttribute(XmlUtil.Attr.siteName.ToString(), tournament.SiteName);
      root.SetAttribute(XmlUtil.Attr.name.ToString(), tournament.Name);
      root.SetAttribute(XmlUtil.Attr.payouts.ToString(), payoutText.ToString());
      root.SetAttribute(XmlUtil.Attr.entryFee.ToString(), tournament.EntryFeePrizePool.ToString());
      root.SetAttribute(XmlUtil.Attr.entryRake.ToString(), tournament.EntryFeeRake.ToString());

      // create a child - save the tournament info.
      XmlElement elemGames = doc.CreateElement(XmlUtil.Elem.games.ToString());
      foreach (var game in tournament.IGames)
      {
        SaveGameStats(doc, elemGames, game);
      }
      root.AppendChild(elemGames);

      // save the document to the file.
      if (compress)
      {
        // CompressFile works on file names, so the XML is first written to a temporary file, which
        // is deleted once the compressed copy exists.
        string tempFileName = Path.GetTempFileName();
        doc.Save(tempFileName);
        FileUtil.CompressFile(tempFileName, fileName);
        File.Delete(tempFileName);
      }
      else
      {
        doc.Save(fileName);
      }
    }

    /// <summary>
    /// Save the statistic for a single game.
    /// </summary>
    /// <param name="doc">XML document.</param>
    /// <param name="elemGames">games element.</param>
    /// <param name="game">game to save.</param>
    private void SaveGameStats(XmlDocument doc,
                               XmlElement elemGames,
                               IGame game)
    {
      // create a child - save the game info.
      XmlElement elemGame = doc.CreateElement(XmlUtil.Elem.game.ToString());
      elemGame.SetAttribute(XmlUtil.Attr.name.ToString(), game.Name);
      elemGame.SetAttribute(XmlUtil.Attr.smallBlind.ToString(), game.SmallBlind.ToString());
      elemGame.SetAttribute(XmlUtil.Attr.bigBlind.ToString(), game.BigBlind.ToString());
      // The ante attribute is written only when the ante is positive.
      if (0 < game.Ante) { elemGame.SetAttribute(XmlUtil.Attr.ante.ToString(), game.Ante.ToString()); }
      elemGame.SetAttribute(XmlUtil.Attr.heroIndex.ToString(), game.HeroIndex.ToString());

      // create a child for every player.
      XmlElement elemPlayers = doc.CreateElement(XmlUtil.Elem.players.ToString());
      for (int i = 0; i < game.IPlayers.Count; i++)
      {
        IPlayer player = game.IPlayers[i];
        XmlElement elemPlayer = doc.CreateElement(XmlUtil.Elem.player.ToString());
        // actionIndex is the player's position in IPlayers. ImportPlayer stores the same index in
        // the ActionIndex column.
        elemPlayer.SetAttribute(XmlUtil.Attr.actionIndex.ToString(), i.ToString());
        elemPlayer.SetAttribute(XmlUtil.Attr.stack.ToString(), player.Stack.ToString());
        elemPlayer.SetAttribute(XmlUtil.Attr.firstBet.ToString(), player.FirstBet.ToString());
        // Hole cards are written only when the string is not empty.
        if (string.Empty != player.HoleCardsString) { elemPlayer.SetAttribute(XmlUtil.Attr.holeCards.ToString(), player.HoleCardsString); }
        elemPlayers.AppendChild(elemPlayer);
      }
      elemGame.AppendChild(elemPlayers);
      elemGames.AppendChild(elemGame);
    }

    #endregion
    #region Folders

    /// <summary>
    /// Download folder.
    /// </summary>
    private string DownloadFolder
    {
      get
      {
        // create the download folder if it doesn't exist.
        string folder = System.IO.Path.Combine(RootDataFolder, "Download");
        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
        return folder;
      }
    }

    /// <summary>
    /// Download save folder.
    /// </summary>
    private string DownloadSaveFolder
    {
      get
      {
        // create the download\save folder if it doesn't exist.
        string folder = System.IO.Path.Combine(DownloadFolder, "Save");
        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
        return folder;
      }
    }

    /// <summary>
    /// Extract folder.
    /// </summary>
    private string ExtractFolder
    {
      get
      {
        // create the extract folder if it doesn't exist.
        string folder = System.IO.Path.Combine(RootDataFolder, "Extract");
        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
        return folder;
      }
    }

    /// <summary>
    /// Save folder.
    /// </summary>
    private string SaveFolder
    {
      get
      {
        // create the save folder if it doesn't exist.
        string folder = System.IO.Path.Combine(RootDataFolder, "Save");
        if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }

        return folder;
      }
    }

    /// <summary>
    /// Convert a string to a byte array.
    /// </summary>
    /// <param name="str">string to convert.</param>
    /// <returns>the converted byte array.</returns>
    private byte[] StrToByteArray(string str)
    {
      System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
      return encoding.GetBytes(str);
    }
    #endregion

    #region Import Tournament

    /// <summary>
    /// Escape a text value for use inside a quoted SQL literal.
    /// </summary>
    /// <param name="value">text value.</param>
    /// <returns>the escaped text.</returns>
    private static string EscapeSql(string value)
    {
      // SQL quoting doubles single quotes, so O'Neil becomes O''Neil. A null value stays null, and
      // string.Format renders it as an empty literal.
      return (null == value) ? value : value.Replace("'", "''");
    }

    /// <summary>
    /// Check whether the tournament qualifies for import: at least 20 games, at most 4 players
    /// in the last game, a 50/30/20 payout and not yet stored in the database.
    /// </summary>
    /// <param name="tournament">Tournament to check.</param>
    /// <returns>True if the tournament meets the requirements.</returns>
    public bool IsQualified(ITournament tournament)
    {
      // The checks short-circuit. The game-count test comes first and guards IGames[Count - 1].
      // With fewer than 20 games the index is never evaluated. The database lookup runs last, and
      // only when every in-memory test passes. Payouts are compared with exact double equality. A
      // result of 0 means "not stored", which holds because IDs start at 1.
      return (20 <= tournament.IGames.Count) &&
             ( 4 >= tournament.IGames[tournament.IGames.Count - 1].IPlayers.Count) &&
             (3 == tournament.Payouts.Count) &&
             (50.0 == tournament.Payouts[0]) &&
             (30.0 == tournament.Payouts[1]) &&
             (20.0 == tournament.Payouts[2]) &&
             (0 == _database.QueryInt(string.Format("SELECT ID FROM Tournament WHERE SiteName='{0}' AND Name='{1}';",
                                                    EscapeSql(tournament.SiteName),
                                                    EscapeSql(tournament.Name)), 0));
    }

    /// <summary>
    /// Import an existing tournament and add it to this TournamentStatisticsManager.
    /// </summary>
    /// <param name="tournament">Tournament to import.</param>
    public void ImportTournament(ITournament tournament)
    {
      try
      {
        // Any failure, including a duplicate (SiteName, Name) rejected by TournamentIndex, is
        // logged and not passed to the caller.
        if (IsQualified(tournament))
        {
          // Next tournament ID.
          int tournamentID = NextTournamentID;

          // sql in this string builder.
          StringBuilder sql = new StringBuilder();

          // Import and save each game.
          for (int i = 0; i < tournament.IGames.Count; i++)
          {
            // Games whose stack ID is 0 are skipped inside ImportGame, but the tournament row is
            // still written.
            ImportGame(sql, tournamentID, tournament.IGames[i]);
          }

          // save the database.
          sql.Append(string.Format("INSERT INTO Tournament VALUES ({0},'{1}','{2}',{3},'{4}',{5},{6});",
                                   tournamentID,
                                   EscapeSql(tournament.SiteName),
                                   EscapeSql(tournament.Name),
                                   0,// 0 -regular tournament, 1 cashout
                                   EOMTournament.ToString(tournament.Payouts),
                                   (100 * tournament.EntryFeePrizePool),
                                   (100 * tournament.EntryFeeRake)));

          // The whole tournament is sent in a single Execute call.
          _database.Execute(sql.ToString());
        }
      }
      catch (Exception ex)
      {
        log.Warn(ex.Message);
        log.Warn(ex.StackTrace);
      }
    }

    /// <summary>
    /// Import a game into the database from the SitNGoWiz format.
    /// </summary>
    /// <param name="sql">sql string builder</param>
    /// <param name="tournamentID">tournamentID</param>
    /// <param name="game">game to import.</param>
    public void ImportGame(StringBuilder sql,
                           int tournamentID,
                           IGame game)
    {
      // get the informational set ID.
      uint gameStackID = EmpiricalOpponentModel.ToStackID(game);
      // A stack ID of 0 drops the game: no game ID is taken and no Player rows are added.
      if (0 < gameStackID)
      {
        // import the players of the game.
        int gameID = NextGameID;
        for (int i = 0; i < game.IPlayers.Count; i++)
        {
          ImportPlayer(sql, gameID, i, game.IPlayers[i]);
        }

        // This INSERT has no column list, so the values must stay in the Game table's order: ID,
        // TournamentID, Name, SmallBlind, BigBlind, Ante, HeroIndex, StackID.
        sql.Append(string.Format("INSERT INTO Game VALUES ({0},{1},'{2}',{3},{4},{5},{6},{7});",
                                 gameID,
                                 tournamentID,
                                 EscapeSql(game.Name),
                                 game.SmallBlind,
                                 game.BigBlind,
                                 game.Ante,
                                 game.HeroIndex,
                                 gameStackID));
      }
    }

    /// <summary>
    /// Import a player into the sql string.
    /// </summary>
    /// <param name="sql">sql string builder.</param>
    /// <param name="gameID">game ID</param>
    /// <param name="actionIndex">index in the actions table</param>
    /// <param name="player">player to be imported.</param>
    private void ImportPlayer(StringBuilder sql,
                              int gameID,
                              int actionIndex,
                              IPlayer player)
    {
      // The value order is GameID, ActionIndex, Stack, FirstAction, HoleCards, so FirstBet goes
      // into the FirstAction column.
      sql.Append(string.Format("INSERT INTO Player VALUES ({0},{1},{2},{3},'{4}');",
                               gameID,
                               actionIndex,
                               player.Stack,
                               player.FirstBet,
                               EscapeSql(player.HoleCardsString)));
    }

    #endregion
    #region Query Tournament

    /// <summary>
    /// Query tournament IDs.
    /// </summary>
    /// <param name="where">where clause.</param>
    /// <returns>an array of tournament IDs</returns>
    public ArrayList GetTournamentIDs(string where)
    {
      StringBuilder sql = new StringBuilder("SELECT ID FROM Tournament");
      // The where text is inserted verbatim. An empty string returns every tournament ID in
      // ascending order.
      if (string.Empty != where) { sql.Append(" WHERE "); sql.Append(where); }
      sql.Append(" ORDER BY ID;");
      return _database.QuerySingleColumn(sql.ToString());
    }

    /// <summary>
    /// Query max tournament ID.
    /// </summary>
    /// <returns>the last tournament ID.</returns>
    public int QueryLastTournamentID()
    {
      return _database.QueryInt("SELECT MAX(ID) FROM Tournament;", 0);
    }

    /// <summary>
    /// Query a single tournament with the specified ID.
    /// </summary>
    /// <param name="id">tournament ID.</param>
    /// <returns>the requested tournament for the specified ID.</returns>
    public ITournament QueryTournament(int id)
    {
      return QueryTournament(string.Format("ID={0}", id));
    }

    /// <summary>
    /// Query a single tournament with the specified site name and name.
    /// This is a unique tournament key and will be unique in the database.
    /// </summary>
    /// <param name="siteName">site name.</param>
    /// <param name="name">tournament name.</param>
    /// <returns>the requested tournament row.</returns>
    public ITournament QueryTournament(string siteName,
                                       string name)
    {
      return QueryTournament(string.Format("SiteName='{0}' AND Name='{1}'", EscapeSql(siteName), EscapeSql(name)));
    }

    /// <summary>
    /// Query a single tournament with the specified WHERE clause.
    /// </summary>
    /// <param name="where">where clause.</param>
    /// <returns>the tournament object.</returns>
    public ITournament QueryTournament(string where)
    {
      // The where clause is inserted verbatim, so callers must escape any literals themselves, as
      // the siteName/name overload does with EscapeSql.
      string sql = string.Format("SELECT ID,SiteName,Name,Payouts,EntryFee,Rake FROM Tournament WHERE {0};", where);
      Hashtable row = _database.QuerySingleRow(sql);

      // create the tournament.
      int id = row.ContainsKey("ID") ? int.Parse(row["ID"].ToString()) : 0;
      string siteName = row.ContainsKey("SiteName") ? row["SiteName"].ToString() : string.Empty;
      string name = row.ContainsKey("Name") ? row["Name"].ToString() : string.Empty;
      string payouts = row.ContainsKey("Payouts") ? row["Payouts"].ToString() : string.Empty;
      int fee = row.ContainsKey("EntryFee") ? int.Parse(row["EntryFee"].ToString()) : 0;
      int rake = row.ContainsKey("Rake") ? int.Parse(row["Rake"].ToString()) : 0;

      List<double> p = new List<double>();
      // The stored text is split on commas before parsing, so AllowThousands never joins two
      // payouts. Pieces that don't parse with the invariant culture are dropped, so an empty
      // Payouts value gives no payouts.
      string[] p1 = payouts.Split(',');
      foreach (string prize in p1)
      {
        double pd = 0.0;
        if (double.TryParse(prize, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out pd))
        {
          p.Add(pd);
        }
      }

      ITournament tournament = new EOMTournament(id, siteName, name, fee, rake, p);

      // load the games.
      ArrayList gameIDs = QueryGameIDs(id);
      foreach (var gameID in gameIDs)
      {
        // query the game from the database.
        IGame game = QueryGame((int)gameID);

        // add the game to the Tournament.
        if (null != game)
        {
          // Only non-null games are added.
          tournament.IGames.Add(game);
        }
      }
      return tournament;
    }

    /// <summary>
    /// Query all game IDs for the specified tournament from the database.
    /// </summary>
    /// <param name="tournamentID">tournament ID.</param>
    /// <returns>list of game IDs with the specified tournament ID.</returns>
    private ArrayList QueryGameIDs(int tournamentID)
    {
      StringBuilder sql = new StringBuilder("SELECT ID FROM Game WHERE TournamentID=");
      sql.Append(tournamentID.ToString());
      sql.Append(";");

      return _database.QuerySingleColumn(sql.ToString());
    }

    /// <summary>
    /// Query a single game with the specified ID.
    /// </summary>
    /// <param name="gameID">game ID.</param>
    /// <returns>the requested game for the specified ID.</returns>
    public IGame QueryGame(int gameID)
    {
      string sql = string.Format("SELECT SmallBlind,BigBlind,Ante,HeroIndex FROM Game WHERE ID={0}", gameID);
      Hashtable row = _database.QuerySingleRow(sql);
      // Columns missing from the game row default to 0.
      int smallBlind = row.ContainsKey("SmallBlind") ? int.Parse(row["SmallBlind"].ToString()) : 0;
      int bigBlind = row.ContainsKey("BigBlind") ? int.Parse(row["BigBlind"].ToString()) : 0;
      int ante = row.ContainsKey("Ante") ? int.Parse(row["Ante"].ToString()) : 0;
      int heroIndex = row.ContainsKey("HeroIndex") ? int.Parse(row["HeroIndex"].ToString()) : 0;
      EOMGame game = new EOMGame(gameID, smallBlind, bigBlind, ante, heroIndex);

      // add the players.
      sql = string.Format("SELECT ActionIndex,Stack,FirstAction,HoleCards FROM Player WHERE GameID={0} ORDER BY ActionIndex;", gameID);
      ArrayList rows = _database.Query(sql);
      foreach (Hashtable r in rows)
      {
        int actionIndex = int.Parse(r["ActionIndex"].ToString());
        int stack = int.Parse(r["Stack"].ToString());
        int firstAction = int.Parse(r["FirstAction"].ToString());
        string holeCards = r["HoleCards"].ToString();
        // Player names are not stored, so each player gets a name built from its action index,
        // such as "Player0".
        game.Players.Add(new EOMPlayer(game, "Player" + actionIndex.ToString(), stack, 0, firstAction, holeCards));
      }

      return game;
    }

    #endregion

    #region Tournament.DB Operations
    /// <summary>
    /// Create the database.
    /// </summary>
    private void CreateTables()
    {
      // the Tournament table holds one row per tournament.
      string sql = "CREATE TABLE IF NOT EXISTS Tournament (ID INTEGER, SiteName TEXT, Name TEXT, Type INTEGER, Payouts TEXT, EntryFee INTEGER, Rake INTEGER, PRIMARY KEY (ID));";
      _database.Execute(sql);

      // create a uniqueness constraint on the site name and name fields.
      sql = "CREATE UNIQUE INDEX IF NOT EXISTS TournamentIndex ON Tournament (SiteName, Name);";
      _database.Execute(sql);

      // create a uniqueness constraint on the ID field.
      sql = "CREATE UNIQUE INDEX IF NOT EXISTS TournamentIDIndex ON Tournament (ID);";
      _database.Execute(sql);

      // The Game table has an informational stack ID that is used to group common games together.
      sql = "CREATE TABLE IF NOT EXISTS Game (ID INTEGER, TournamentID INTEGER, Name TEXT, SmallBlind INTEGER, BigBlind INTEGER, Ante INTEGER, HeroIndex INTEGER, StackID INTEGER, PRIMARY KEY (ID, TournamentID));";
      // The primary key is (ID, TournamentID), and GameIDIndex below also makes ID unique on its
      // own.
      _database.Execute(sql);

      // create a uniqueness constraint on the ID field.
      sql = "CREATE UNIQUE INDEX IF NOT EXISTS GameIDIndex ON Game (ID);";
      _database.Execute(sql);

      // create an index on the TournamentID.  Increases performance of ID queries.
      sql = "CREATE INDEX IF NOT EXISTS GameTournamentIDIndex ON Game (TournamentID);";
      _database.Execute(sql);

      // a player is part of a game.
      sql = "CREATE TABLE IF NOT EXISTS Player (GameID INTEGER, ActionIndex INTEGER, Stack INTEGER, FirstAction INTEGER, HoleCards TEXT, PRIMARY KEY (GameID, ActionIndex));";
      _database.Execute(sql);

      // create an index on the GameID.  Increases performance of ID queries.
      sql = "CREATE INDEX IF NOT EXISTS PlayerGameIDIndex ON Player (GameID);";
      _database.Execute(sql);
    }

    /// <summary>
    /// Produce statistics text for games with the specified action ID and stack ID.
    /// </summary>
    /// <param name="dumpFileName">output file name.</param>
    /// <param name="stackID">stack ID</param>
    /// <param name="actionID">actionID</param>
    public void DumpGames(string dumpFileName,
                          uint stackID,
                          uint actionID)
    {
      // open the database.
      string databaseFileName = @"C:\Data\poker\Statistics\Database\RawActions.db";
      // This replaces the connection the singleton currently holds.
      Instance.OpenDatabase(databaseFileName);

      // nicely formatted matrix for spreadsheet dump.
      using (StreamWriter writer = new StreamWriter(dumpFileName))
      {
        // write the header.
        writer.WriteLine("stackID={0}, actionID={1}", stackID, actionID);

        int gameCount = 0;
        ArrayList gameIDs = Instance.Database.QuerySingleColumn(string.Format("SELECT ID FROM Game WHERE StackID={0};", stackID));
        foreach (var gameID in gameIDs)
        {
          EOMGame game = (EOMGame)QueryGame((int)gameID);
          for (int i = 0; i < game.Players.Count; i++)
          {
            // The check runs for each player, so a game with two matching players is dumped twice
            // and counted twice.
            uint foundActionID = EmpiricalOpponentModel.ToActionID(game, i);
            if (foundActionID == actionID)
            {
              game.Dump(writer);
              gameCount++;
            }
          }
        }

        writer.WriteLine("Matching game count={0}", gameCount);
      }
    }

    /// <summary>
    /// Production update against database to insert the StackID into the Game table.
    /// </summary>
    public void UpdateGameStackIDs()
    {
      // open the database.
      string databaseFileName = @"C:\Data\poker\Statistics\Database\RawActions.db";
      // This replaces the connection the singleton currently holds.
      Instance.OpenDatabase(databaseFileName);

      // get a database handle.
      IDatabaseConnection database = Instance.Database;

      // get the game count.
      StringBuilder sql = new StringBuilder();
      int batchCount = 0;
      int gameCount = database.QueryInt("SELECT COUNT(ID) FROM Game;", 0);
      // The loop visits IDs 1 through COUNT(ID), so it reaches every game only when game IDs run
      // without gaps from 1.
      for (int gameID = 1; gameID <= gameCount; gameID++)
      {
        // get the game information.
        IGame game = QueryGame(gameID);

        // Get the ID and update table.
        uint id = EmpiricalOpponentModel.ToStackID(game);
        sql.Append("UPDATE Game SET StackID=");
        sql.Append(id.ToString());
        sql.Append(" WHERE ID=");
        sql.Append(gameID.ToString());
        sql.Append(";");

        batchCount++;
        // UPDATE statements are sent in batches of 10000 per Execute call. Progress is printed
        // after each batch: game 20000 of 80000 prints 25%.
        if (10000 <= batchCount)
        {
          database.Execute(sql.ToString());
          sql.Remove(0, sql.Length);
          batchCount = 0;

          int value = database.QueryInt("SELECT StackID FROM Game WHERE ID=" + gameID.ToString() + ";", 0);

          Console.WriteLine("Game {0} of {1} ({2}%)", gameID, gameCount, (100 * gameID / gameCount));
        }
      }

      // execute the remaining updates.
      if (0 < sql.Length)
      {
        database.Execute(sql.ToString());
      }
    }

    #endregion
  }
}
