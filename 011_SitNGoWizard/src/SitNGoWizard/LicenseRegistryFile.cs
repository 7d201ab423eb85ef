using System;
using Microsoft.Win32;


namespace SitNGoWizard
{
	/// <summary>
	/// Registry implementation of class LicenseFile
	/// </summary>
	class LicenseRegistryFile : LicenseFile
	{
		private static readonly log4net.ILog log
					= log4net.LogManager.GetLogger(typeof(LicenseFile));

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="path">Registry path</param>
		public LicenseRegistryFile(string path)
			: base(path) { }

		/// <summary>
		/// Saves license information into registry
		/// </summary>
		/// <param name="text">License information</param>
		/// <returns>True if successfull, otherwise false</returns>
		public override bool Save(string text)
		{
			bool rc = false;
			try
			{
				string encText = Crypto.Encrypt(text);

				// Path ends with the value name: "Software\App\License" gives subkey
				// "Software\App" and value "License". A path without a backslash makes Substring
				// throw, which the catch turns into a failed result.
				string subkey = Path.Substring(0, Path.LastIndexOf('\\'));
				string cipher = Path.Substring(Path.LastIndexOf('\\') + 1);

				RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey, true);
				if (key == null)
				{
					key = Registry.CurrentUser.CreateSubKey(subkey);
				}
				if (key != null)
				{
					key.SetValue(cipher, encText);
				}
				rc = true;
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
			}

			return rc;
		}

		/// <summary>
		/// Loads license information from registry
		/// </summary>
		/// <returns>License information or empty string</returns>
		public override string Load()
		{
			string license = String.Empty;
			try
			{
				string subkey = Path.Substring(0, Path.LastIndexOf('\\'));
				string cipher = Path.Substring(Path.LastIndexOf('\\') + 1);

				RegistryKey key = Registry.CurrentUser.OpenSubKey(subkey);
				if (key == null)
				{
					// Only reading falls back to the machine hive; Save always writes to the
					// current user.
					key = Registry.LocalMachine.OpenSubKey(subkey);
				}
				if (key == null)
				{
					return String.Empty;
				}

				// A missing value yields the empty default. A non-string value makes the cast
				// throw.
				string val = (string)key.GetValue(cipher, String.Empty);
				if (String.Empty == val)
				{
					return String.Empty;
				}
				license = Crypto.Decrypt(val);
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
				license = String.Empty;
			}
			return license;
		}
	}
}
