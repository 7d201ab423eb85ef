/*
 * Holds three private static settings: a language, a decimal separator and a comma
 * thousands-separator flag, shared process-wide.
 */
namespace CalleDor._5
{
    class GlobalizationHelper
    {
        private static string _language;
        private static string _decimalSeparator;
        private static bool _commaAsPeriodThousandSep;
    }
}
