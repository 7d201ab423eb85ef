/*
 * Holds one advice entry's flags, numbers and lookup keys; its text and advice are not stored but
 * fetched through ConfigReader.Lookup on every read.
 */
using System.Runtime.CompilerServices;
using Formatting;

namespace AdviceModels
{
	internal class AdviceRecord
	{
		internal string Title;

		internal string TextKey;

		internal string Category;

		internal bool IsEnabled;

		internal bool IsHighlighted;

		internal bool IsCustom;

		internal bool IsVisible;

		internal string AdviceKey;

		internal double Threshold;

		internal double Amount;

		internal int Priority;

		internal double Weight;

		internal bool IsLocked;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal string ResolveText()
		{
			return ConfigReader.Lookup(TextKey);
		}

		internal string Advice
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ConfigReader.Lookup(AdviceKey);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AdviceRecord()
		{
			// Amount starts as NaN, not zero, so any numeric comparison against it is false until
			// a value is assigned.
			Amount = double.NaN;
		}
	}
}
