/*
 * Parses and formats dates, wraps text into lines, and sizes labels and DotNetBar panels so their
 * text fits. TryParseDate relies on ParseDate throwing, and CurrentTimestamp hands the current
 * clock time to FormatTimestamp. The two layout helpers measure text with a Graphics tied to the
 * control, then shrink the font or grow the height until it fits. Culture names and separators
 * come from Localization.Strings lookups.
 */
namespace Utilities;
using Localization;

using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing;
using DevComponents.DotNetBar;

internal class DateTextHelpers
{

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static DateTime ParseDate(String text) {

		DateTime date = DateTime.MinValue;
		// Passing false means user overrides of this culture's settings are ignored.
		CultureInfo cultureInfo = new CultureInfo(Localization.Strings.Get(663634), false);
		if (DateTime.TryParse(text, cultureInfo, DateTimeStyles.None, out date))
			return date;
		else
		{
			// On failure, the culture's date format is replaced by a fresh DateTimeFormatInfo and
			// the parse is tried once more.
			cultureInfo.DateTimeFormat = new DateTimeFormatInfo(); // default

			if (DateTime.TryParse(text, cultureInfo, DateTimeStyles.None, out date))
				return date;
			else
				throw new Exception(Localization.Strings.Get(663648) + text);
		}
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static bool TryParseDate(String text) {

		// Any exception thrown by ParseDate, including its own failure exception, counts as "not a
		// date".
		try
		{
			DateTime date = ParseDate(text);
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static String CurrentTimestamp() {

		return (FormatTimestamp(DateTime.Now));
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static String FormatTimestamp(DateTime dateTime) {

		// The parts go month, day, year, then hour, minute, second, and none of them is
		// zero-padded.
		return string.Concat(new object[]
		{
			dateTime.Month,
			Localization.Strings.Get(663692),
			dateTime.Day,
			Localization.Strings.Get(663698),
			dateTime.Year,
			Localization.Strings.Get(663704),
			dateTime.Hour,
			Localization.Strings.Get(663710),
			dateTime.Minute,
			Localization.Strings.Get(663716),
			dateTime.Second
		});
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static String WrapText(String text) {

		string[] array = text.Split(new char[]
		{
			' '
		});
		string result = "";
		string line = "";
		string[] words = array;
		for (int i = 0; i < words.Length; i++)
		{
			string word = words[i];
			// The separator is not counted here, so a line of 65 characters plus a 6-character
			// word gives 71, which is over 70 and starts a new line.
			if ((line.Length + word.Length) > 70)
			{
				result = result + System.Environment.NewLine + word;
				line = word;
			}
			else
			{
				result = result + (result.Equals("") ? "" : Localization.Strings.Get(663722)) + word;
				line = line + (line.Equals("") ? "" : Localization.Strings.Get(663728)) + word;
			}
		}
		return result;
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static void FitLabelText(String text, float fontSize, Label label) {

		var graphics = Graphics.FromHwnd( label.Handle );

		var testFont = new Font( label.Font.FontFamily, fontSize, label.Font.Style );

		// The font shrinks in 0.5-point steps until the text is at most the label width minus 10.
		// For example, with a 200-pixel label, text 195 pixels wide at 12 points fails and 11.5 is
		// tried next.
		for ( ; ; )
		{
			SizeF stringSize = graphics.MeasureString( text, testFont );

			if ( label.Width - 10 >= stringSize.Width )
			{
				break;
			}

			fontSize   -= 0.5F;
			testFont =  new Font( label.Font.FontFamily, fontSize, label.Font.Style );
		}

		label.Font = testFont;
		label.Text = text;
	}


	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	internal static void GrowPanelToFitText(String text, PanelEx panel) {

		var graphics = panel.CreateGraphics();

		Font testFont = panel.Style.Font;

		for ( ; ; )
		{
			// Text wraps within the panel width minus 140, and the panel height grows one pixel at
			// a time until the wrapped height fits.
			SizeF stringSize = graphics.MeasureString( text, testFont, panel.Width - 140 );

			if ( panel.Height >= stringSize.Height )
			{
				break;
			}

			panel.Height += 1;
		}

		panel.Text = text;
	}


}
