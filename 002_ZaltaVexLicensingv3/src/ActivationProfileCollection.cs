#region Imports

using System;

#endregion

namespace ZaltaVex.Licensing.v3 {
	/// <summary>
	/// Typed collection of ActivationProfile items.
	/// </summary>
	[Serializable]
	public sealed class ActivationProfileCollection : WithEventsCollection {
		#region Constructors


		/// <summary>
		/// Initializes a new instance of the <see cref="ActivationProfileCollection"/> class.
		/// </summary>
		public ActivationProfileCollection() {}

		#endregion
		#region Properties
		/// <summary>
		/// Gets or sets the <see cref="ActivationProfile"/> value stored at the specified index.
		/// </summary>
		/// <param name="index">The index of the item in the collection.</param>
		public ActivationProfile this[int index] {
			// The "as" cast returns null for a stored item that is not an ActivationProfile,
			// instead of throwing.
			get { return List[index] as ActivationProfile; }
			set { List[index] = value; }
		}

		/// <summary>
		/// Gets the <see cref="ActivationProfile"/> with the specified reference ID.
		/// </summary>
		public ActivationProfile this[string referenceId] {
			// The referenceId string is mapped to an integer with Lib.GetID and matched against
			// ReferenceId; the first match in list order wins if several profiles share an id.
			get {
				int id = Lib.GetID(referenceId);
				foreach (ActivationProfile profile in this)
				if (profile.ReferenceId == id)
					return profile;
				// A missing id yields null rather than throwing, unlike the integer indexer, which
				// throws for an out-of-range position.
				return null;
			}
		}
		#endregion
		#region Methods


		/// <summary>
		/// Adds a <see cref="ActivationProfile"/> value to the collection.
		/// </summary>
		/// <param name="profile">The item to be added.</param>
		public int Add(ActivationProfile profile) { return List.Add(profile); }

		/// <summary>
		/// Adds a range of items to the collection.
		/// </summary>
		public void AddRange(ActivationProfile[] profiles) {
			// A null array is ignored, so AddRange never throws for a missing argument.
			if (profiles == null) return;
			// Each item goes through Add one at a time, so each insertion passes through the list
			// individually rather than as one batch.
			foreach (ActivationProfile profile in profiles)
				Add(profile);
		}

		/// <summary>
		/// Adds a range of items to the collection.
		/// </summary>
		public void AddRange(ActivationProfileCollection profiles) {
			// A null collection is ignored, matching the array overload.
			if (profiles == null) return;
			// Passing this same collection would enumerate it while Add grows it, and the
			// enumeration fails once the list changes.
			foreach (ActivationProfile profile in profiles)
				Add(profile);
		}

		/// <summary>
		/// Inserts a <see cref="ActivationProfile"/> value to the collection.
		/// </summary>
		/// <param name="index">The index where the item should be added.</param>
		/// <param name="profile">The item to be added.</param>
		public void Insert(int index, ActivationProfile profile) { List.Insert(index, profile); }

		/// <summary>
		/// Removes a <see cref="ActivationProfile"/> value from the collection.
		/// </summary>
		/// <param name="profile">The item to be removed.</param>
		public void Remove(ActivationProfile profile) { List.Remove(profile); }

		/// <summary>
		/// Copies the collection to an array.
		/// </summary>
		/// <param name="array">The array where the collection will be copied to.</param>
		/// <param name="index">The index of <i>array</i> where the collection will be copied to.</param>
		public void CopyTo(ActivationProfile[] array, int index) { List.CopyTo(array, index); }

		/// <summary>
		/// Returns the index of the specified profile.
		/// </summary>
		public int IndexOf(ActivationProfile profile) { return List.IndexOf(profile); }

		/// <summary>
		/// Determines whether the collection contains the specified profile.
		/// </summary>
		/// <returns>
		///     <c>true</c> if the collection contains the specified profile; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(ActivationProfile profile) { return List.Contains(profile); }
		#endregion
	}
}
