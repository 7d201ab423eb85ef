/*
 * Groups text, path, flag and numeric settings as plain fields with no logic; each keeps its type
 * default until assigned.
 */
namespace Options {

	internal class TableOptions {

		internal string Title;
		internal string Description;
		internal string FilePath;
		internal bool IsEnabled;
		internal bool IsVisible;
		internal bool IsLocked;
		internal bool IsArchived;
		internal double Limit;
		internal double DefaultLimit;
		internal double Ratio;
		internal int Capacity;
		internal double Threshold;
		internal bool IsDebug;
	}
}
