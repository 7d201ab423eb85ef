// Stand-in for the absent rest of the ZaltaVex.Licensing.v3 library (license validation).
// It never grants a licence: Validate finds none and throws, ShowRegistrationForm registers
// nothing, and a LicenseFile holds no licences.
#region Imports

using System;
using System.Collections.Generic;
using System.Collections.Specialized;

#endregion

namespace ZaltaVex.Licensing.v3 {
	/// <summary>
	/// Raised when no valid licence is found.
	/// </summary>
	[Serializable]
	public class LicenseException : Exception {
		public LicenseException(string message) : base(message) {}
	}

	public class LicenseValidationRequestInfo {
		private readonly List<string> searchPaths = new List<string>();
		public bool DontShowForms { get; set; }
		public IList<string> SearchPaths { get { return searchPaths; } }
		public void AddSearchPath(string path) { searchPaths.Add(path); }
	}

	public class SecureLicense {
		internal SecureLicense() {}
		public string LicenseId { get { return null; } }
		public string SerialNumber { get { return null; } }
		public string Username { get { return null; } }
		public StringDictionary RegistrationInfo { get; } = new StringDictionary();

		/// <summary>
		/// The registration form: no registration is ever accepted here.
		/// </summary>
		public void ShowRegistrationForm(object instance, Type type, LicenseValidationRequestInfo info) {}
	}

	public static class SecureLicenseManager {
		public static SecureLicense Validate(object instance, Type type, LicenseValidationRequestInfo info) {
			throw new LicenseException("No valid license was found for " + (type ?? instance?.GetType())?.FullName + ".");
		}

		public static void ResetCache() {}
	}

	public class LicenseFile {
		public LicenseFile(string path) { Path = path; }
		public string Path { get; }
		public IList<SecureLicense> Licenses { get; } = new List<SecureLicense>().AsReadOnly();
	}
}
