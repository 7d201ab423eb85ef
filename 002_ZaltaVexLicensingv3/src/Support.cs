#region Imports

using System;
using System.Collections;

#endregion

namespace ZaltaVex.Licensing.v3 {
	/// <summary>
	/// Collection base whose inner list the typed collections of this library use.
	/// </summary>
	[Serializable]
	public abstract class WithEventsCollection : CollectionBase {
	}

	/// <summary>
	/// An activation profile, known by its reference id.
	/// </summary>
	[Serializable]
	public sealed class ActivationProfile {
		public int ReferenceId { get; set; }
	}

	internal static class Lib {
		/// <summary>
		/// Maps a reference id string to its integer id; a string that is no number has id -1.
		/// </summary>
		public static int GetID(string referenceId) {
			int id;
			return int.TryParse(referenceId, out id) ? id : -1;
		}
	}
}
