using System;
using win=System.Windows;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Text;
using System.Diagnostics;
using log4net;
using SitNGoWizard.General;

namespace SitNGoWizard
{
    public class Util
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Util));

		// set up the folder paths
		private const string TEMP_XML_FILE = "analyze.xml";
		private const string TEMP_HTML_FILE = "analyze.html";
        private const string TEMP_LOG_FILE = "sngwizard-log.txt";
        private const string LOG_NAME = "SitNGoWizard";
        private const string SRC_NAME = "SitNGoWizard";

        /// <summary>
        /// Return the poker folder (usually like c:\poker\)
        /// </summary>
        public static string PokerFolder
        {
            get
            {
                string envPokerDir = Environment.GetEnvironmentVariable("PokerDir");
                // An unset or empty PokerDir falls back to a fixed folder; a trailing backslash is
                // always ensured.
                if (null == envPokerDir || String.Empty == envPokerDir)
                {
                    return @"c:\dalvoto\poker\";
                }
                if (!envPokerDir.EndsWith(@"\"))
                {
                    envPokerDir += @"\";
                }
                return envPokerDir;
            }
        }

        /// <summary>
        /// Return the source folder (usually like ~\poker\SitNGoWizard_Release_1\src\)
        /// </summary>
        public static string SourceFolder
        {
            get
            {
                return PokerFolder + @"SitNGoWizard_Release_1\src\";
            }
        }
		/// <summary>
		/// Returns an XML document with the minimal set of root nodes required to start building nodes onto
		/// </summary>
		/// <param name="root"></param>
		/// <returns></returns>
		public static XmlDocument CreateXmlDocument(string root)
		{
			return XmlUtil.CreateXmlDocument(root);
		}
		public static XmlElement GetRootElement(XmlDocument doc)
		{
			return XmlUtil.GetRootElement(doc);
		}

		public static XmlElement FindChildElement(XmlElement elem, string elemName, string attID)
		{
			XmlElement child = null;
			foreach (XmlElement childElem in elem)
			{
				if (elemName == childElem.Name)
				{
					// An empty attID matches the first element with that name whatever its id.
					if (String.Empty == attID || attID == childElem.GetAttribute(Attr.id.ToString()))
					{
						child = childElem;
						break;
					}
				}
			}
			return child;
		}

		public static int ParseInt(string line)
		{
			// Splits on the usual thousands separators. Only the first piece and any later piece
			// of exactly three digits are kept, so a decimal tail is dropped: "1,234.56" gives
			// "1234" and the value 1234. Input that cannot be parsed gives 0.
			string [] values = line.Split(new char[] {',', '.', '\'', ' ', '\u00A0'});
            StringBuilder sb = new StringBuilder();
			for (int i = 0; i < values.Length; i++)
			{
				if (0 == i || 3 == values[i].Length)
				{
					sb.Append(values[i]);
				}
			}
            double d = 0;
			double.TryParse(sb.ToString(), out d);
            return (int) d;
		}

		public static double ParseDouble(string str)
		{
            double d = 0;
			// Commas are treated as thousands separators and removed: "1,234.5" becomes 1234.5.
			// Failure to parse gives 0.
			string [] values = str.Split(new char[] { ',' });
            if (1 < values.Length)
            {
                string fixedStr = string.Empty;
                foreach (string value in values)
                {
                    fixedStr += value;
                }
                double.TryParse(fixedStr, out d);
            }
            else
            {
                double.TryParse(str, out d);
            }
			return d;
		}

        public static string GetAppPath()
        {
			// ie. C:\poker\SitNGoAnalyzerWizard\SitNGoWizard\bin\Debug\SitNGoWizard.vshost.exe
			string cmdLine = Environment.CommandLine;
			
			// When running under NUnit, use the debug build folder instead
			if (cmdLine.ToLower().Contains("nunit"))
			{
                // NUnit hosts the code, so the command line would point at the runner; the debug
                // build path is used instead.
                cmdLine = SourceFolder + @"bin\debug\SitNGoWizard.vshost.exe";
			}

			// ie. C:\poker\SitNGoAnalyzerWizard\SitNGoWizard\bin\Debug\SitNGoWizard.vshost
            string appPath = cmdLine.Substring(0, cmdLine.IndexOf(@".exe"));

			// ie. C:\poker\SitNGoAnalyzerWizard\SitNGoWizard\bin\Debug
            string appFolder = appPath.Substring(0, appPath.LastIndexOfAny(new[] { '\\', '/' }));

            if (0 == appFolder.Length)
            {
                appFolder = "./";
            }
            else if ('"' == appFolder[0])
            {
                appFolder = appFolder.Substring(1);
            }
            if (('/' != appFolder[appFolder.Length - 1]) && ('\\' != appFolder[appFolder.Length - 1]))
            {
                appFolder += @"\";
            }
            return appFolder;
        }

		/// <summary>
		/// Returns the folder containing the settings, poker statistics and xml input documentation
		/// </summary>
		/// <returns></returns>
        public static string GetTestFolder()
        {
			return @"\dbragg\poker\test\";
		}

        /// <summary>
        /// Returns the folder containing the file the quiz questions
        /// </summary>
        /// <returns></returns>
        public static string GetQuizFolder()
        {
            return GetDataFolder() + @"Quiz\";
        }

        /// <summary>
        /// Returns the Quiz.txt file  
        /// </summary>
        /// <returns></returns>
        public static string GetQuizFile()
        {
            return GetQuizFolder() + @"Quiz.txt";
        }

        /// <summary>
        /// Returns the folder containing the new game XML file
        /// </summary>
        /// <returns></returns>
        public static string GetNewGameFolder()
        {
            return GetDataFolder() + @"NewGame\";
        }

        /// <summary>
        /// Returns the new game XML file
        /// </summary>
        /// <returns></returns>
        public static string GetNewGameFile()
        {
            return GetNewGameFolder() + @"NewGame.xml";
        }

        /// <summary>
        /// Returns a temp data file
        /// </summary>
        /// <returns></returns>
        public static string GetTempFile(string fileName)
        {
            return string.Format(@"{0}{1}", GetDataFolder(), fileName);
        }

        /// <summary>
		/// Returns an XML file with the given base name in the data folder
		/// </summary>
		/// <returns></returns>
		public static string GetTempXmlFile(string baseName)
		{
			return string.Format(@"{0}{1}.xml", GetDataFolder(), baseName);
		}

		/// <summary>
		/// Returns the HTML file where the program displays analyzer output to the user
		/// </summary>
		/// <returns></returns>
		public static string GetTempHtmlFile()
		{
            return string.Format(@"{0}SitNGoWizard.html", GetDataFolder());
		}

        /// <summary>
        /// Returns the data folder where ITM files are kept and are guaranteed to be writeable.
        /// This points to a folder below the local application data folder, which is created if needed.
        /// </summary>
        /// <returns>str</returns>
        public static string GetDataFolder()
        {
            return FileUtil.DataFolder;
        }

		public static string GetSharedGamesFolder()
		{
			string tempPath = Path.Combine(GetDataFolder(),"SharedGames");
			if (!Directory.Exists(tempPath))
			{
				Directory.CreateDirectory(tempPath);
			}
			return tempPath;
		}

		/// <summary>
		/// Returns the empirical opponent model bin folder (typically C:\poker\SitNGoWizard_Release_1\src\Bin\Debug\Opponent Modeling\)
		/// </summary>
		public static string OpponentModelingFolder
		{
			get { return FileUtil.OpponentModelingFolder; }
		}

		public static string EmpiricalOpponentModelDatabaseFile
		{
			get
			{
				return Path.Combine(Util.OpponentModelingFolder, "OpponentModel.db");
			}
		}

		public static string GetXslFile(string baseFileName)
		{
			return string.Format(@"{0}{1}.xsl", GetDataFolder(), baseFileName);
		}


		/// <summary>
		/// This is my implementation of a linear interpolation within a 2D array.  It computes the position of 'delta'
		/// between 'low' and 'high' as a percent, then maps that same percent onto the range between lowValue and highValue for
		/// use in the equity calculation.
		/// </summary>
		/// <param name="delta"></param>
		/// <param name="low"></param>
		/// <param name="high"></param>
		/// <param name="lowValue"></param>
		/// <param name="highValue"></param>
		/// <returns></returns>
		public static double ComputeLinearInterpolation(double delta, double low, double high, double lowValue, double highValue)
		{
			return MathUtil.ComputeLinearInterpolation(delta, low, high, lowValue, highValue);
		}
		public static double ComputeLinearInterpolation(double x, double[,] values)
		{
			// values is an n-by-2 table of (x, y) rows, sorted by ascending x. Inputs outside the
			// first or last x are clamped to the end y values.
			int length = values.Length / 2;
			// Push precisely a high value
			if (x < values[0,0])
			{
				return values[0,1];
			}
			// Calling precisely a low value
			else if (x > values[length-1,0])
			{
				return values[length-1,1];
			}	
			else
			{	// Otherwise find the intermediate value
				// Make a default value in case we don't find an interpolation range
				double y = values[length-1,1];
				for (int i = 0; i < length-1; i++)
				{
					double x1 = values[i,0];
					double x2 = values[i+1,0];
					if (x <= x2)
					{
						double y1 = values[i,1];
						double y2 = values[i+1,1];
						y = ComputeLinearInterpolation(x, x1, x2, y1, y2);
						break;
					}
				}
				return y;
			}
		}

		/// <summary>
		/// Breaks out the string representation of a month and converts it into the decimal
		/// value to be used in comparisons
		/// </summary>
		/// <param name="month"></param>
		/// <returns></returns>
		public static int MonthStringToInt(string month)
		{
			int mon = 0;

			// Numbers 1 to 12 are taken directly; otherwise the first three letters are matched
			// without regard to case. Anything unmatched, including "dec" and garbage, gives 12.
			if (int.TryParse(month, out mon) && (mon > 0 && mon <= 12))
			{
				return mon;
			}
			else if (0 == string.Compare("jan", 0, month, 0, 3, true))
			{
				return 1;
			}
			else if (0 == string.Compare("feb", 0, month, 0, 3, true))
			{
				return 2;
			}
			else if (0 == string.Compare("mar", 0, month, 0, 3, true))
			{
				return 3;
			}
			else if (0 == string.Compare("apr", 0, month, 0, 3, true))
			{
				return 4;
			}
			else if (0 == string.Compare("may", 0, month, 0, 3, true))
			{
				return 5;
			}
			else if (0 == string.Compare("jun", 0, month, 0, 3, true))
			{
				return 6;
			}
			else if (0 == string.Compare("jul", 0, month, 0, 3, true))
			{
				return 7;
			}
			else if (0 == string.Compare("aug", 0, month, 0, 3, true))
			{
				return 8;
			}
			else if (0 == string.Compare("sep", 0, month, 0, 3, true))
			{
				return 9;
			}
			else if (0 == string.Compare("oct", 0, month, 0, 3, true))
			{
				return 10;
			}
			else if (0 == string.Compare("nov", 0, month, 0, 3, true))
			{
				return 11;
			}
			else
			{
				return 12;
			}
		}
	
		public static double Clamp(double value, double min, double max)
		{
			if (min > value) { return min; }
			if (max < value) { return max; }
			return value;
		}

		public static double Dampen(double value, double factor, double min, double max, double midPoint)
		{
			if(min > value) return min;
			if(max < value) return max;
			// Figure out the deviation from midpoint
			double dampDeviation;
			// Pushes value toward midPoint in proportion to its distance, scaled to that side's
			// span. With min 0, max 0.1, mid 0.05, factor 0.1 and value 0.025: deviation 0.5,
			// result 0.075. Either span being zero divides by zero.
			if (value < midPoint) 
			{ 
				dampDeviation = (midPoint - value)/(midPoint - min); 
			} 
			else 
			{
				dampDeviation= -(value - midPoint)/(max - midPoint);
			}
			// Dampen
			return value + factor * dampDeviation;
		}
		public static double Dampen(double value, double factor, double min, double max)
		{
			return Dampen(value, factor, min, max, 0.5 * (min + max));
		}
		
		public static double Dampen(double value, double factor)
		{
			// Here midPoint 0.5 lies outside the 0..0.1 range, so every in-range value takes the
			// lower branch.
			return Dampen(value, factor, 0, 0.1, 0.5);
		}
		
		public static double Dampen(double value)
		{
			return Dampen(value, 0.1, 0.0, 0.1, 0.5);
		}


		public static double Bias(double b, double t) 
		{ 
			// From Texturing & Modeling, A Procedural Approach, 1999
			return Math.Pow(t, Math.Log(b) / Math.Log(0.5));
		}

		public static double Gain(double g, double t)
		{
			// From Texturing & Modeling, A Procedural Approach, 1999
			if(t < 0.5) 
			{
				// Gain remaps t in 0..1: g = 0.5 leaves t unchanged, and the curve is symmetric
				// about t = 0.5.
				return Bias(1-g, 2*t)/2;
			}
			else 
			{
				return 1 - Bias(1-g, 2 - 2*t)/2;
			}
		}

		public static double RoundToNearestStep( double value, double step )
		{
			return MathUtil.RoundToNearestStep(value, step);
		}       

		public static string TruncateString(string src, int length)
		{
			if (src.Length <= length) return src;
			// Keeps length-2 characters and appends three dots, so the result is length+1 long;
			// length below 2 throws.
			return src.Substring(0, length - 2) + "...";
		}

		public static string DatabaseName
		{
			get
			{
				string folder = GetAppPath() + @"Database\";
				if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                return folder + "SitNGoWizard.db";
			}
		}

        /// <summary>
        /// Rounds a fraction to a whole percent: 0.125 gives 13.
        /// </summary>
        public static int HandRangeToPercent(double range) { return (int)(100.0 * range + 0.5); }
        public static double PercentToHandRange(int percent) { return 0.01 * (double)percent; }

		public static bool ValuesAreEqual(double value1, double value2)
		{
			return (0.00001 > Math.Abs(value1 - value2));
		}

		public static void CenterForm(win.Forms.Form dlg, win.Forms.Form parent, Point center)
		{
			Point pos = center;
			pos.X -= dlg.Width / 2;
			pos.Y -= dlg.Height / 2;
			// Centres the dialog on the point, then clamps it inside the parent's bounds; the left
			// and top clamps win if the dialog is larger than the parent.
			if (pos.X + dlg.Width > parent.Right) { pos.X = parent.Right - dlg.Width; }
			if (pos.X < parent.Left) { pos.X = parent.Left; }
			if (pos.Y + dlg.Height > parent.Bottom) { pos.Y = parent.Bottom - dlg.Height; }
			if (pos.Y < parent.Top) { pos.Y = parent.Top; }
			dlg.StartPosition = win.Forms.FormStartPosition.Manual;
			dlg.Location = pos;
		}

		public static int ParseInt1(string s)
		{
			// Unlike ParseInt, every separator is removed, so "1.5" gives 15; bad input throws.
			string [] values = s.Split(new char[] {',', '.', '\''});
			string str = string.Empty;
			foreach (string value in values)
			{
				str += value;
			}
			return (int) double.Parse(str);
		}

        public static void LogEvent(string message, EventLogEntryType type)
        {
            // Creating an event source needs administrative rights; registration can take effect
            // only after a delay.
            if (!EventLog.SourceExists(Util.SRC_NAME))
            {
                EventLog.CreateEventSource(Util.SRC_NAME, Util.LOG_NAME);
            }

			EventLog log = new EventLog();
            log.Source = Util.SRC_NAME;  
            log.Log = Util.LOG_NAME;
            log.WriteEntry(message, type, 1); // 1 - category
            log.Close();
            log = null;
        }
	}
}
