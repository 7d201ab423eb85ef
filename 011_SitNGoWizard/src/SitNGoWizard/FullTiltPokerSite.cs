/*
 * Finds the folder the FullTilt client is installed in; hand-history lookup and parsing come from
 * PokerSite. The folder saved in options is used when it exists on disk. Otherwise a fixed folder
 * under Program Files is probed and, if present, saved back to options so later reads take the
 * first branch.
 */
using System;

namespace SitNGoWizard
{
    class FullTiltPokerSite : PokerSite
    {
        public FullTiltPokerSite(IParser parser, Options options)
            : base("FullTilt", parser, options)
        {
        }

        public override string ProcessName
        {
            get { return "FullTiltPoker"; }
        }

        public override string AppFolder
        {
            get
            {
                string appFolder = string.Empty;
        try
        {
          string detectedFolder = m_options["applicationFolderFullTilt"].ToString();
          if (string.Empty != detectedFolder && System.IO.Directory.Exists(detectedFolder))
          {
            appFolder = detectedFolder;
          }
          else
          {
            string programFiles = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + "\\FillTiltPoker\\";
            if (System.IO.Directory.Exists(programFiles))
            {
              appFolder = programFiles;
              m_options["applicationFolderFullTilt"] = programFiles;
            }
          }
        }
        catch (Exception)
        {
        }
        // Callers append names straight onto this path, so it must end in a backslash; if no
        // folder was found or a lookup threw, the result is a lone backslash.
        if (!appFolder.EndsWith("\\"))
        {
          appFolder += "\\";
        }
        return appFolder;
      }
    }

        public override string AppIcon
        {
            get { return "fulltiltpoker"; }
        }
    }
}
