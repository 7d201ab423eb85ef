/*
 * Finds the PokerStars install and data folders, and reads and rewrites each player's notes in the
 * client's notes file. AppFolder prefers the configured folder, falls back to the Program Files
 * default, and saves a detected folder back into the options. PlayerNotesFile tries the data
 * folder first, then the app folder, and CanEditPlayerNotes tests that file once and caches the
 * answer. GetPlayerNotes and SetPlayerNotes treat the file as sections, each starting at a
 * [username=...] line and running to the next such line.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

namespace SitNGoWizard
{
	internal class PokerStarsSite : PokerSite
	{
		public PokerStarsSite(IParser parser, Options options) : base("PokerStars", parser, options)
		{
		}

		public override string ProcessName
		{
			get { return "PokerStars"; }
		}

		public override string AppFolder
		{
			get 
			{
				string applicationFolder = string.Empty;

				// Any exception here leaves the folder empty, which the separator step below turns
				// into a lone backslash.
				try
				{
					string configuredApplicationFolder = m_options["applicationFolderPokerStars"].ToString();
					if (string.Empty != configuredApplicationFolder && Directory.Exists(configuredApplicationFolder))
					{
						applicationFolder = configuredApplicationFolder;
					}
					else
					{
						string detectedApplicationFolder = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) + @"\PokerStars\";
						if (Directory.Exists(detectedApplicationFolder))
						{
							applicationFolder = detectedApplicationFolder;
							// Saving the detected folder sends later calls down the configured
							// branch.
							m_options["applicationFolderPokerStars"] = detectedApplicationFolder;
						}
					}
				}
				catch (Exception)
				{
				}

				// PokerStars likes to directory separators
				if (!applicationFolder.EndsWith(@"\")) applicationFolder += @"\";

				return applicationFolder;
			}
		}

		public override string DataFolder
		{
			get
			{
				return Path.Combine(Util.GetDataFolder(), "..", "PokerStars");
			}
		}

		public override string AppIcon
		{
			get
			{
				return "pokerstars";
			}
		}

		public override string PlayerNotesFile
		{
			get 
			{
				// First, look in the data folder for up-level versions of PokerStars
				string playerNotesFile = Path.Combine(DataFolder, "notes.txt");
				if (true == File.Exists(playerNotesFile))
				{
					return playerNotesFile;
				}
				
				// Else look in the application folder for down-level versions of PokerStars
				playerNotesFile = Path.Combine(AppFolder, "notes.txt");
				if (true == File.Exists(playerNotesFile))
				{
					return playerNotesFile;
				}

				return string.Empty;
			}
		}

		public override bool CanEditPlayerNotes
		{
			get
			{
				// Once the file has been tested, the cached answer is returned without opening the
				// file again.
				if (m_searchedForPlayerNotesFile)
				{
					return m_canEditPlayerNotes;
				}

				try
				{
					// Opening a reader is the test: an empty path or a missing file throws, which
					// gives false.
					StreamReader sr = new StreamReader(PlayerNotesFile);
					sr.Close();
					m_canEditPlayerNotes = true;
				}
				catch (Exception)
				{
					m_canEditPlayerNotes = false;
				}
				m_searchedForPlayerNotesFile = true;
				return m_canEditPlayerNotes;
			}
		}

		public override string GetPlayerNotes(string playerName)
		{
			if (false == CanEditPlayerNotes)
			{
				return string.Empty;
			}

			StringBuilder notes = new StringBuilder(1000);

			try
			{
				StreamReader sr = new StreamReader(PlayerNotesFile);
				string line = string.Empty;
				bool found = false;
					
				// Collects the lines after the player's header until the next header and joins
				// them with CRLF, with no trailing newline.
				while(null != (line = sr.ReadLine()))
				{
					if (found)
					{
						if (line.StartsWith("[username="))
						{
							// reached the end, notes should be at the end
							break;
						}

						if (0 < notes.Length) notes.Append("\r\n");
						notes.Append(line);
					}
					else
					{
						// A match needs the header prefix and "=name]", so "Bob" matches
						// "[username=Bob]" but not "[username=Bobby]".
						if (line.StartsWith("[username=") && line.Contains("=" + playerName + "]"))
						{
							found = true;
						}
					}
				}
				sr.Close();
			}
			catch (Exception)
			{
			}

			return notes.ToString();
		}

		public override void SetPlayerNotes(string playerName, string notes)
		{
			// Create a temporary file that we will change the file appropriately
			try
			{
				// The new content goes to a temporary file, which is copied over the notes file
				// only after both streams are closed.
				string tempFilename = Util.GetDataFolder() + "TempNotes.txt";
				StreamReader streamReader = new StreamReader(PlayerNotesFile);
				StreamWriter streamWriter = new StreamWriter(tempFilename);
				string line = string.Empty;
				bool replacingNotes = false;
				bool playerReplaced = false;
					
				while(null != (line = streamReader.ReadLine()))
				{
					// While replacing, old note lines are dropped; the next header ends the
					// section and is still copied.
					if (replacingNotes)
					{
						// Don't copy the old notes
						if (line.StartsWith("[username="))
						{
							// reached the end, notes should be at the end
							streamWriter.WriteLine(line);
							replacingNotes = false;
						}
						continue;
					}
					else if (line.StartsWith("[username=") && line.Contains("=" + playerName + "]"))
					{
						// found the player, copy the new notes
						streamWriter.WriteLine(line);
						streamWriter.WriteLine(notes);
						replacingNotes = true;
						playerReplaced = true;
						continue;
					}
					else
					{
						// Copy the line
						streamWriter.WriteLine(line);
					}
				}

				// Create the new entry
				if (!playerReplaced)
				{
					// A player with no section gets a new one at the end of the file.
					streamWriter.WriteLine("[username=" + playerName + "]");
					streamWriter.WriteLine(notes);
				}
				streamWriter.Close();
				streamReader.Close();

				// Overwrite the old notes
				File.Copy(tempFilename, PlayerNotesFile, true);
				File.Delete(tempFilename);
			}
			catch (Exception)
			{

			}
		}
	}
}
