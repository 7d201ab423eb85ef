// Stand-in for the licensing library SftTree_NetVer_IX86_U_20.dll that the tree control reads
// its licence from. It holds no licence: every query answers "no licence, no demo".
using System;

namespace Alnonix.Licensing
{
	public static class LicenseInfo
	{
		/// <summary>Reports the licence of a product: here always none.</summary>
		public static void Read(string product, out string license, out bool validLicense, out bool demoVersion, out bool demoExpired, out DateTime demoDateTime)
		{
			license = "";
			validLicense = false;
			demoVersion = false;
			demoExpired = false;
			demoDateTime = new DateTime(1900, 1, 1);
		}
	}
}
