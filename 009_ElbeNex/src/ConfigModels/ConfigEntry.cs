/*
 * Holds one loaded entry as public fields (numeric bounds, text attributes, integer code lists and
 * paired value/range lists) that EncryptedConfig.LoadEntries fills one by one. The getters pick
 * between two stored fields or lists by UseAlternate. The constructor creates every list empty, so
 * the loader can append to them without null checks.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace ConfigModels
{
	internal class ConfigEntry
	{
		public string Title;

		public string Category;

		public double Weight;

		public bool IsEnabled;

		public double MinLimit;

		public double MaxLimit;

		public double BaseLeft;

		public double BaseTop;

		public double BaseRight;

		public double BaseBottom;

		/// <summary>
		/// Left, Top, Right and Bottom fall back to BaseLeft, BaseTop, BaseRight and BaseBottom
		/// when their own attribute is empty in the loaded XML.
		/// </summary>
		public double Left;

		public double Top;

		public double Right;

		public double Bottom;

		public double Scale;

		public double Offset;

		public double Ratio;

		public double Speed;

		public double Depth;

		public double Radius;

		public double Gain;

		public double Bias;

		public string Label;

		public string Note;

		public string Description;

		public string Prefix;

		public string Suffix;

		public string Comment;

		/// <summary>
		/// The position in which LoadEntries built this entry, counted from 0. A number is still
		/// used up when adding the entry to the table fails, so gaps can appear.
		/// </summary>
		public int Order;

		/// <summary>
		/// Each code appears at most once here, because the loader checks Contains before adding.
		/// </summary>
		public List<int> PrimaryCodes;

		public List<int> SecondaryCodes;

		/// <summary>
		/// Filled from the part of an attribute before '~', one double per comma-separated item.
		/// </summary>
		public List<double> PrimaryValues;

		public List<double> AltPrimaryValues;

		public List<double> SecondaryValues;

		public List<double> AltSecondaryValues;

		public List<double> TertiaryValues;

		public List<double> AltTertiaryValues;

		/// <summary>
		/// Each element is a two-item array [low, high], parsed from an item of the form "low_high"
		/// after the '~'.
		/// </summary>
		public List<double[]> PrimaryRanges;

		public List<double[]> AltPrimaryRanges;

		public List<double[]> SecondaryRanges;

		public List<double[]> AltSecondaryRanges;

		public List<double[]> TertiaryRanges;

		public List<double[]> AltTertiaryRanges;

		public bool IsFlagged;

		public bool HasRange;

		/// <summary>
		/// The key this entry is stored under in the table LoadEntries returns.
		/// </summary>
		public string SourceKey;

		public double Factor;

		public double Threshold;

		public double Margin;

		public bool IsLocked;

		public bool IsVisible;

		/// <summary>
		/// Chooses what the getters return. When true they return the first operand of each pair,
		/// for example PrimaryRanges, and when false the second, for example AltPrimaryRanges.
		/// LoadEntries never sets it, so it stays false unless a caller sets it.
		/// </summary>
		public bool UseAlternate;

		public string Tag;

		public string Extra;

		public string Footer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double[]> GetPrimaryRanges()
		{
			return UseAlternate ? PrimaryRanges : AltPrimaryRanges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double[]> GetSecondaryRanges()
		{
			// The two lists chosen between here are SecondaryRanges and TertiaryRanges, not
			// SecondaryRanges and AltSecondaryRanges. The other getters below also pair fields as
			// written.
			return UseAlternate ? SecondaryRanges : TertiaryRanges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double[]> GetAltSecondaryRanges()
		{
			return UseAlternate ? AltSecondaryRanges : AltTertiaryRanges;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double> GetPrimaryValues()
		{
			return UseAlternate ? PrimaryValues : AltPrimaryValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double> GetSecondaryValues()
		{
			return UseAlternate ? SecondaryValues : TertiaryValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<double> GetTertiaryValues()
		{
			return UseAlternate ? AltSecondaryValues : AltTertiaryValues;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetBaseLeft()
		{
			// The fallback here is BaseRight, and in GetBaseTop it is BaseBottom.
			return UseAlternate ? BaseLeft : BaseRight;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double GetBaseTop()
		{
			return UseAlternate ? BaseTop : BaseBottom;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ConfigEntry()
		{
			PrimaryCodes = new List<int>();
			SecondaryCodes = new List<int>();
			PrimaryValues = new List<double>();
			AltPrimaryValues = new List<double>();
			SecondaryValues = new List<double>();
			AltSecondaryValues = new List<double>();
			TertiaryValues = new List<double>();
			AltTertiaryValues = new List<double>();
			PrimaryRanges = new List<double[]>();
			AltPrimaryRanges = new List<double[]>();
			SecondaryRanges = new List<double[]>();
			AltSecondaryRanges = new List<double[]>();
			TertiaryRanges = new List<double[]>();
			AltTertiaryRanges = new List<double[]>();
		}
	}
}
