/*
 * Converts between two-letter ISO language codes and the display names of the neutral .NET
 * cultures. The code "xx" is paired with the name "Martian" as an extra entry outside the culture
 * list. Each lookup scans the neutral cultures one by one and falls back to English, so no lookup
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SitNGoWizard.Localization
{
    public class LanguageUtil
    {
        public static String[] Languages
        {
            get
            {
                CultureInfo[] ci = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
                List<String> r = new List<String>();
                // Martian goes in first, so it heads the list ahead of every culture name.
                r.Add("Martian");
                for (int i = 0; i < ci.Length; ++i)
                    r.Add(GetLanguageDisplayName(ci[i].TwoLetterISOLanguageName));
                return r.ToArray();
            }
        }

        public static String CurrentLanguageName
        {
            get
            {
                // Climbs from a specific culture to its neutral parent, so en-US yields "en"; the invariant
                // culture is its own parent and ends the climb.
                CultureInfo ci = CultureInfo.CurrentCulture;
                while (ci.Parent != null && !ci.Parent.Equals(ci) && !(ci.IsNeutralCulture))
                    ci = ci.Parent;
                return ci.TwoLetterISOLanguageName;
            }
        }
        public static string GetLanguageDisplayName(string languageName)
        {
            if (languageName == "xx")
                return "Martian";

            // An unknown code such as "zz" yields "English" instead of failing.
            String r = "English";
            CultureInfo[] ci = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            for (int i = 0; i < ci.Length; i++)
            {
                if (languageName == ci[i].TwoLetterISOLanguageName)
                {
                    r = ci[i].DisplayName;
                    break;
                }
            }

            return r;
        }
        public static String GetLanguageName(String displayName)
        {
            if (displayName == "Martian")
                return "xx";

            // A name taken from Languages maps back to its code and "Martian" maps back to "xx";
            // any unmatched name gives "en".
            string r = "en";
            CultureInfo[] ci = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
            for (int i = 0; i < ci.Length; i++)
            {
                if (displayName == ci[i].DisplayName)
                {
                    r = ci[i].TwoLetterISOLanguageName;
                    break;
                }
            }

            return r;
        }
    }
}
