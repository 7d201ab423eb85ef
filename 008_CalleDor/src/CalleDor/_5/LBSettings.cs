/*
 * Keeps user preferences in one XML file at DesignTimeGuard.PATH_SAVED_SETTINGS, which
 * XmlSerializer reads and writes whole. Load returns null when that file is absent, and the
 * constructor's defaults fill any gap. The static ShowAnalysisOnStartup helpers therefore load,
 * change and save, which keeps the other settings.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace CalleDor._5
{
    [Serializable]
    public class LBSettings
    {
        #region Properties            
        public Translations.Languages Language { get; set; }
        public bool GameType6Max { get; set; }
        public bool SubtitlesOn { get; set; }
        public bool ResultViewBB100 { get; set; }
        public bool ShowAnalysisOnStartup { get; set; }
        public bool ShowTooltips { get; set; }

        #endregion
        internal static bool GetShowAnalysisOnStartup()
        {
            LBSettings settings = Load();
            // With no settings file, analysis is shown, matching the constructor default.
            return settings != null ? settings.ShowAnalysisOnStartup : true;
        }
        internal static void SetShowAnalysisOnStartup(bool b)
        {
            // Loading first keeps the other saved preferences; with no file, a default instance is
            // saved, which creates it.
            LBSettings settings = Load();
            if (settings == null)
            {
                settings = new LBSettings();
            }
            settings.ShowAnalysisOnStartup = b;
            settings.Save();

        }
        internal void Save()
        {
            //--- create directories, if they don´t exist
            if (!Directory.Exists(DesignTimeGuard.PATH_USER_SAVE)) Directory.CreateDirectory(DesignTimeGuard.PATH_ZALVOTRAPRO);

            StreamWriter writer = null;
            XmlSerializer s = null;
            try
            {
                s = new XmlSerializer(typeof(LBSettings));
                // false means overwrite, so each save replaces the whole file rather than
                // appending to it.
                writer = new StreamWriter(DesignTimeGuard.PATH_SAVED_SETTINGS, false);
                s.Serialize(writer, this);
            }

            catch (Exception ex)
            {
            }

            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
            }
        }


        /// <summary>
        /// Returns null only when the file does not exist. If opening or deserializing throws, the
        /// exception is swallowed and settingFileFound stays true, so a default-constructed
        /// instance comes back instead.
        /// </summary>
        internal static LBSettings Load()
        {
          
            System.IO.FileStream reader = null;
            LBSettings settings = new LBSettings();
            XmlSerializer s = null;
            bool settingFileFound = true;

            try
            {
                s = new XmlSerializer(typeof(LBSettings));
                FileInfo fi = new FileInfo(DesignTimeGuard.PATH_SAVED_SETTINGS);
                if (fi.Exists)
                {
                    reader = fi.OpenRead();
                    settings = (LBSettings)s.Deserialize(reader);

                }
                else settingFileFound = false;

            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }

            return settingFileFound ? settings : null;
            
  
        }

        // ---- initializing default values
        public LBSettings()
        {
            // XmlSerializer runs this constructor before applying the file's elements, so any
            // property missing from the file keeps these values.
            Language = Translations.Languages.English;
            GameType6Max = true;
            SubtitlesOn = false;
            ResultViewBB100 = true;
            ShowAnalysisOnStartup = true;
            ShowTooltips = true;
        }


    }
}
