/*
 * Loads, resolves and applies translated UI text at three levels: defaults taken from
 * LocalizedStringAttribute values on the properties of the first caller's assembly, and
 * Application and User overrides read from per-language XML files in the data folder. Lookups try
 * User, then Application, then Default, and fall back to the key wrapped in braces. Registered
 * ILocalizable objects have their attributed properties set by reflection, and changing
 * LanguageName reloads the override tables and relocalizes every registered object. The same table
 * also drives saving to XML, uploading and downloading string files, coverage counts, and macro
 * expansion of text files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using log4net;
using SitNGoWizard.General;

namespace SitNGoWizard.Localization
{
    /// <summary>
    /// A single shared instance reached through Instance; the constructor is private, so the string
    /// table, links and registered items exist once per process.
    /// </summary>
    public class LocalizationManager
    {
        #region Member Data

        /// <summary>
        /// Null or empty is read as English by the LanguageName getter.
        /// </summary>
        private string _languageName;
        private static LocalizationManager _instance;
        /// <summary>
        /// Objects whose attributed properties are rewritten whenever the language changes or user
        /// strings are saved.
        /// </summary>
        private List<ILocalizable> _localizableItems;
        /// <summary>
        /// Keyed "TypeName.PropertyName"; the value is a running index across the whole registered
        /// assembly, not a per-type position.
        /// </summary>
        private Dictionary<string, int> _itemOrder;
        /// <summary>
        /// Maps "TypeName.PropertyName" to another "Context.Key" whose text is used instead, so
        /// several displayed items can share one string.
        /// </summary>
        private Dictionary<string, string> _linkToItems;
        /// <summary>
        /// Level, then context (a type name), then key (a property name), then text.
        /// </summary>
        private Dictionary<CultureLevel, Dictionary<string, Dictionary<string, string>>> _localizedStringTable;
        /// <summary>
        /// Global switch checked only by the three-argument AllowTranslation.
        /// </summary>
        private bool _allowTransation = true;
        private static readonly ILog log = LogManager.GetLogger(typeof(LocalizationManager));

        #endregion // Member Data

        #region Constructor

        private LocalizationManager()
        {
        }

        #endregion // Constructor
        #region Constants

        /// <summary>
        /// Wraps unresolved keys, e.g. "{Title}", and delimits "{Context.Key}" macros in files
        /// passed to LocalizeFile.
        /// </summary>
        string TOKEN_START = "{";
        string TOKEN_END = "}";

        #endregion // Constants
        #region Properties

        /// <summary>
        /// This is the one and only Singleton instance of this class
        /// </summary>
        public static LocalizationManager Instance
        {
            // Enabled is read only on this first access, so it must be set before Instance is
            // first touched to skip registration. The registered assembly is the one whose code
            // first reads Instance.
            get
            {
                if (null == _instance)
                {
                    _instance = new LocalizationManager();
                    if (Enabled)
                    {
                        _instance.RegisterAssembly(Assembly.GetCallingAssembly());
                        _instance.LoadStringTables();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// This property controls whether the Localization Manager is active in this session.  
        /// Set this to false for testing or whatever like you want.
        /// </summary>
        public static bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
        private static bool _enabled = true;

        /// <summary>
        /// this is a reference to the current locale.  Reference English as "en" and 
        /// are lower case culture labels
        /// </summary>
        public string LanguageName
        {
            get
            {
                // Any unset language is treated as English, so every other member sees a non-empty
                // value.
                if (string.IsNullOrEmpty(_languageName))
                    _languageName = "en";
                return _languageName;
            }

            set
            {
                // Assigning the current value does nothing; no tables are reloaded and no items
                // are relocalized.
                if (_languageName != value)
                {
                    _languageName = value;
                    // For any language other than English, the application file is loaded, or
                    // fetched from the server when absent (without it, the previous language's
                    // table is dropped), and the user file is reloaded. English drops both tables.
                    // Every registered item is relocalized.
                    if ("en" != _languageName)
                    {
                        if (File.Exists(ApplicationLanguageFile))
                            LocalizedStringTable[CultureLevel.Application] = LoadContexts(ApplicationLanguageFile);
                        else if (!DownloadAppStrings())
                            LocalizedStringTable.Remove(CultureLevel.Application);

                        // LoadContexts returns an empty dictionary for a missing file, so the User
                        // level is then present but empty rather than absent.
                        LocalizedStringTable[CultureLevel.User] = LoadContexts(UserLanguageFile);
                    }
                    else
                    {
                        LocalizedStringTable.Remove(CultureLevel.Application);
                        LocalizedStringTable.Remove(CultureLevel.User);
                    }
                    // Runs for English too, so items fall back to Default text as soon as the
                    // override tables are removed.
                    LocalizeItems();
                }
            }
        }

        /// <summary>
        /// Created with an empty Default level, so code that indexes CultureLevel.Default directly,
        /// such as ContextNames and RegisterAssembly, never finds that key missing.
        /// </summary>
        private Dictionary<CultureLevel, Dictionary<string, Dictionary<string, string>>> LocalizedStringTable
        {
            get
            {
                if (null == _localizedStringTable)
                {
                    _localizedStringTable = new Dictionary<CultureLevel, Dictionary<string, Dictionary<string, string>>>();
                    _localizedStringTable[CultureLevel.Default] = new Dictionary<string, Dictionary<string, string>>();
                }
                return _localizedStringTable;
            }
        }
        private List<ILocalizable> LocalizableItems
        {
            get
            {
                if (null == _localizableItems)
                    _localizableItems = new List<ILocalizable>();
                return _localizableItems;
            }
        }

        /// <summary>
        /// the list of string categories which is derived from the registered localizable classes when
        /// the Localization Manager instatiates a list of localizable items
        /// </summary>
        public string[] ContextNames
        {
            get
            {
                List<string> lstrNames = new List<string>();
                // Context names are the type names that had at least one attributed property when
                // the assembly was registered.
                foreach (string strName in LocalizedStringTable[CultureLevel.Default].Keys)
                    lstrNames.Add(strName);
                lstrNames.Sort();
                return lstrNames.ToArray();
            }
        }

        /// <summary>
        /// this dictionary gets filled in when the Localizable classes are registered and serves
        /// as a tool for sorting the localizable classes during LoadContextDefinitions since the context
        /// definitions need to be served up in the same order as the classes were defined and does
        /// not happen naturally using the .getattibutes classes
        /// </summary>
        public Dictionary<string, int> ItemOrder
        {
            get
            {
                if (null == _itemOrder)
                    _itemOrder = new Dictionary<string, int>();
                return _itemOrder;
            }
        }

        /// <summary>
        /// this is a lookup table from any context.stringname to the context.stringname that contains
        /// the appropriate string for the display item.
        /// </summary>
        public Dictionary<string, string> LinkToItems
        {
            get
            {
                if (null == _linkToItems)
                    _linkToItems = new Dictionary<string, string>();
                return _linkToItems;
            }
        }

        /// <summary>
        /// Returns the current translated string for specified key as it is in english.
        /// </summary>
        public string Lookup(string key)
        {
            PropertyInfo pInfo = null;
            string strRetVal = key;

            // Only a "Type.Property" key is resolved; any other shape, or a disabled manager,
            // returns the key unchanged.
            string[] keys = key.Split('.');
            if (Enabled && 2 == keys.Length)
            {
                // The loop does not stop at a match, so when several registered items share a type
                // name, the last one in the list supplies the value.
                foreach (ILocalizable item in LocalizableItems)
                {
                    if (item.GetType().Name == keys[0] && null != (pInfo = item.GetType().GetProperty(keys[1])))
                    {
                        object objValue;
                        if (null != (objValue = pInfo.GetValue(item, null)))
                            strRetVal = ToDisplayString(objValue.ToString());
                        else
                            strRetVal = ToDisplayString(pInfo.Name);
                    }
                }
            }
            return strRetVal;
        }

        #endregion // Properties
        #region Methods

        /// <summary>
        /// Puts a space before each capital that is followed by a lowercase letter, except at index
        /// 0, then drops a trailing " Strings" case-insensitively. E.g. "MainFormStrings" becomes
        /// "Main Form Strings", then "Main Form"; "HTMLView" becomes "HTML View".
        /// </summary>
        public string ToDisplayString(string src)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < src.Length; ++i)
            {
                if (0 < i && (i + 1) < src.Length && Char.IsUpper(src[i]) && Char.IsLower(src[i + 1]))
                    sb.Append(' ');
                sb.Append(src[i]);
            }
            string strRetVal = sb.ToString();
            if (strRetVal.ToLower().EndsWith(" strings"))
                strRetVal = strRetVal.Substring(0, strRetVal.Length - " strings".Length);
            return strRetVal;
        }

        public void SetAllowTransation(bool allowTranslation)
        {
            _allowTransation = allowTranslation;
        }
        /// <summary>
        /// True as soon as any context has an untranslated key; each check goes through the
        /// User-level overload below.
        /// </summary>
        public bool AllowTranslation()
        {
            if (Enabled)
            {
                foreach (string strContextName in Instance.ContextNames)
                    if (AllowTranslation(strContextName))
                        return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false when no User level exists, even if Application strings are missing; for a
        /// non-English language the User level is normally present, even if empty, after a load.
        /// </summary>
        public bool AllowTranslation(string contextName)
        {
            if (Enabled)
            {
                Dictionary<string, Dictionary<string, string>> userContexts = null;
                if (LocalizedStringTable.TryGetValue(CultureLevel.User, out userContexts))
                    return AllowTranslation(contextName, userContexts);
            }
            return false;
        }

        /// <summary>
        /// True when some key in the Default context has no non-empty value in either the
        /// Application or the User dictionary. Returns false for English, a disabled manager, a
        /// cleared allow flag, an empty name, or a context unknown to the Default level.
        /// </summary>
        public bool AllowTranslation(string contextName, Dictionary<string, Dictionary<string, string>> userContexts)
        {
            if (Enabled && _allowTransation && !string.IsNullOrEmpty(contextName) && "en" != LanguageName)
            {
                Dictionary<string, string> dictNeedsTranslation = null;
                Dictionary<string, Dictionary<string, string>> defaultContexts = null;
                Dictionary<string, Dictionary<string, string>> appContexts = null;
                if (!LocalizedStringTable.TryGetValue(CultureLevel.Default, out defaultContexts) ||
                    !defaultContexts.TryGetValue(contextName, out dictNeedsTranslation))
                    return false;

                LocalizedStringTable.TryGetValue(CultureLevel.Application, out appContexts);

                Dictionary<string, string> appDict = null;
                if (null != appContexts)
                    appContexts.TryGetValue(contextName, out appDict);

                Dictionary<string, string> userDict = null;
                if (null != userContexts)
                    userContexts.TryGetValue(contextName, out userDict);

                foreach (string key in dictNeedsTranslation.Keys)
                {
                    string strValue = null;
                    if (!((appDict != null && appDict.TryGetValue(key, out strValue) && !string.IsNullOrEmpty(strValue))
                    || (userDict != null && userDict.TryGetValue(key, out strValue) && !string.IsNullOrEmpty(strValue))))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// this property returns the percentage of the strings that are currently translated
        /// note that the properties returned by this are also axed by whether the override
        /// file has the same strings undefined but the default is defined
        /// </summary>
        public int PercentTranslated
        {
            // Integer truncation: 37 translated of 120 gives 3700 / 120 = 30.8, returned as 30.
            get { return (int)((double)(100 * TranslatedStringCount) / (double)TotalStringCount); }
        }

        /// <summary>
        /// this property returns the total number of strings that are defined in the context definitions
        /// here which are the strings found in the localizable classes
        /// </summary>
        public int TotalStringCount
        {
            get
            {
                // Counts every key in every Default context; keys found only in the override
                // tables are not counted.
                int nTotal = 0;
                Dictionary<string, Dictionary<string, string>> defaultContexts;
                if (LocalizedStringTable.TryGetValue(CultureLevel.Default, out defaultContexts))
                {
                    foreach (string strContext in defaultContexts.Keys)
                    {
                        Dictionary<string, string> contextDict = defaultContexts[strContext];
                        foreach (string key in contextDict.Keys)
                            ++nTotal;
                    }
                }
                return nTotal;
            }
        }

        /// <summary>
        /// this returns the total number of strings currently translated with a reasonable value
        /// </summary>
        public int TranslatedStringCount
        {
            get
            {
                // English counts every default string as translated, so PercentTranslated reports
                // 100.
                if ("en" == LanguageName)
                    return TotalStringCount;

                int nTotal = 0;
                Dictionary<string, Dictionary<string, string>> defaultContexts;
                Dictionary<string, Dictionary<string, string>> appContexts = null;
                Dictionary<string, Dictionary<string, string>> userContexts = null;

                if (LocalizedStringTable.TryGetValue(CultureLevel.Default, out defaultContexts))
                {
                    LocalizedStringTable.TryGetValue(CultureLevel.Application, out appContexts);
                    LocalizedStringTable.TryGetValue(CultureLevel.User, out userContexts);

                    foreach (string strContextName in defaultContexts.Keys)
                    {
                        Dictionary<string, string> dictNeedsTranslation = defaultContexts[strContextName];
                        foreach (string strStringName in dictNeedsTranslation.Keys)
                        {
                            string strValue;
                            Dictionary<string, string> curContext;
                            // Each default key counts at most once; an Application value is tried
                            // first, then a User value, and an empty value counts as untranslated.
                            if (appContexts != null && appContexts.TryGetValue(strContextName, out curContext) &&
                                curContext.TryGetValue(strStringName, out strValue) && !string.IsNullOrEmpty(strValue))
                                ++nTotal;
                            else if (userContexts != null && userContexts.TryGetValue(strContextName, out curContext) &&
                                curContext.TryGetValue(strStringName, out strValue) && !string.IsNullOrEmpty(strValue))
                                ++nTotal;
                        }
                    }
                }
                return nTotal;
            }
        }

        /// <summary>
        /// Builds new dictionaries shaped exactly like the Default level, holding every default
        /// context and key, with values from the requested level. Keys that exist only in that
        /// level are left out. Passing Default returns the default texts themselves.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> GetCopyOfContexts(CultureLevel cultureLevel)
        {
            Dictionary<string, Dictionary<string, string>> contexts = new Dictionary<string,Dictionary<string,string>>();
            Dictionary<string, Dictionary<string, string>> defaultContexts;
            
            if (LocalizedStringTable.TryGetValue(CultureLevel.Default, out defaultContexts))
            {
                Dictionary<string, Dictionary<string, string>> thisContext = null;
                LocalizedStringTable.TryGetValue(cultureLevel, out thisContext);

                foreach (string strContextName in defaultContexts.Keys)
                {
                    Dictionary<string, string> defaultDict = defaultContexts[strContextName];
                    Dictionary<string, string> thisDict = null;
                    if (null != thisContext)
                        thisContext.TryGetValue(strContextName, out thisDict);
                    
                    Dictionary<string, string> tableDict = new Dictionary<string, string>();
                    foreach (string key in defaultDict.Keys)
                    {
                        string strValue = string.Empty;
                        // When thisDict exists but lacks the key, TryGetValue sets strValue to
                        // null, so such keys hold null. They hold an empty string only when the
                        // whole context is absent at that level.
                        if (thisDict != null && thisDict.TryGetValue(key, out strValue))
                            strValue = thisDict[key];
                        tableDict[key] = strValue;
                    }
                    contexts[strContextName] = tableDict;
                }
            }
            return contexts;
        }

        /// <summary>
        /// this routine examines the classes of any passed in assembly (this dll) looking for
        /// LocalizedStringAttributes associated with any string properties it finds.  It puts
        /// whatever strings it finds in the attributes as the "defaults" if the localization manager
        /// is enabled.
        /// </summary>
        /// <param name="assembly">the assembly to search for localized strings</param>
        public void RegisterAssembly(Assembly assembly)
        {
            // A disabled manager registers nothing, so the Default level stays empty.
            if (!Enabled)
                return;

            Module[] modules = assembly.GetModules();
            int nTypeIndex = 0;
            // nTypeIndex advances once per attribute across all types and modules, giving
            // ItemOrder one sequence, 0, 1, 2..., in discovery order.
            foreach (Module module in assembly.GetModules())
            {
                foreach (Type type in module.GetTypes())
                {
                    Dictionary<string, string> defaultStrings = new Dictionary<string, string>();
                    foreach (PropertyInfo pInfo in type.GetProperties())
                    {
                        // If a property carries several attributes, the last DefaultValue wins,
                        // and ItemOrder keeps the index of the last one.
                        foreach (LocalizedStringAttribute attribute in
                            pInfo.GetCustomAttributes(typeof(LocalizedStringAttribute), true))
                        {
                            string strItemName = type.Name + "." + pInfo.Name;
                            if (!string.IsNullOrEmpty(attribute.LinkTo))
                                LinkToItems[strItemName] = attribute.LinkTo;

                            defaultStrings[pInfo.Name] = attribute.DefaultValue;
                            ItemOrder[strItemName] = nTypeIndex;
                            ++nTypeIndex;
                        }
                    }
                    // Types without attributed properties get no context. A type whose simple name
                    // matches an earlier one replaces that context, because contexts are keyed by
                    // Name, not by full name.
                    if (0 < defaultStrings.Count)
                    {
                        LocalizedStringTable[CultureLevel.Default][type.Name] = defaultStrings;
                    }
                }
            }
        }

        /// <summary>
        /// For English nothing is loaded, so any existing override tables stay as they are.
        /// </summary>
        public void LoadStringTables()
        {
            if ("en" != LanguageName)
            {
                LocalizedStringTable[CultureLevel.Application] = LoadContexts(ApplicationLanguageFile);
                LocalizedStringTable[CultureLevel.User] = LoadContexts(UserLanguageFile);
            }
        }

        /// <summary>
        /// Registering the same object twice is ignored. A new item is localized at once, inside
        /// its own begin and end callbacks.
        /// </summary>
        public void RegisterLocalizableItem(ILocalizable item)
        {
            if (Enabled && !LocalizableItems.Contains(item))
            {
                LocalizableItems.Add(item);
                item.OnBeginLocalize();
                LocalizeItem(item);
                item.OnEndLocalize();
            }
        }

        public void UnregisterLocalizableItem(ILocalizable item)
        {
            if (LocalizableItems.Contains(item))
                LocalizableItems.Remove(item);
        }

        /// <summary>
        /// Streams the source line by line, expanding macros first and then rewriting resource
        /// paths; when disabled, the destination file is not written.
        /// </summary>
        public void LocalizeFile(string srcFile, string destFile)
        {
            if (Enabled)
            {
                using (StreamReader reader = new StreamReader(srcFile))
                {
                    using (StreamWriter writer = new StreamWriter(destFile))
                    {
                        string strLine;
                        while (null != (strLine = reader.ReadLine()))
                            writer.WriteLine(LocalizeImagePath(LocalizeMacroString(strLine)));
                    }
                }
            }
        }

        /// <summary>
        /// E.g. User has no value and Application has "Bonjour", so "Bonjour" is returned. If all
        /// three levels are empty, the result is "{key}", with the context name left out. Each
        /// level call applies TryGetLink separately.
        /// </summary>
        public string GetLocalizedString(string contextName, string key)
        {
            string strValue = GetLocalizedString(contextName, key, CultureLevel.User);
            if (!string.IsNullOrEmpty(strValue))
                return strValue;

            strValue = GetLocalizedString(contextName, key, CultureLevel.Application);
            if (!string.IsNullOrEmpty(strValue))
                return strValue;

            strValue = GetLocalizedString(contextName, key, CultureLevel.Default);
            if (!string.IsNullOrEmpty(strValue))
                return strValue;

            return TOKEN_START + key + TOKEN_END;
        }

        public string GetLocalizedString(string contextName, string key, CultureLevel cultureLevel)
        {
            string strValue = string.Empty;
            // Links are applied before the lookup, so a linked item reads the target's text at
            // every level.
            TryGetLink(ref contextName, ref key);

            Dictionary<string, Dictionary<string, string>> contexts;
            if (LocalizedStringTable.TryGetValue(cultureLevel, out contexts))
            {
                // An empty Default level, e.g. when RegisterAssembly found nothing, is filled once
                // from a DefaultStrings.xml at a fixed path and cached for later calls.
                if (CultureLevel.Default == cultureLevel && (null == contexts || 0 == contexts.Count))
                {
                    contexts = LoadContexts(@"C:\devuser\poker\Applications\AppStringsFactory\Languages\DefaultStrings.xml");
                    LocalizedStringTable[cultureLevel] = contexts;
                }

                Dictionary<string, string> contextDictionary;
                if (contexts.TryGetValue(contextName, out contextDictionary))
                    contextDictionary.TryGetValue(key, out strValue);
            }
            return strValue;
        }

        /// <summary>
        /// Writes only to the User level, creating the level and context dictionaries as needed. A
        /// null or empty value removes the key, so lookups fall back to Application or Default
        /// again.
        /// </summary>
        public void SetLocalizedString(string contextName, string key, string value)
        {
            TryGetLink(ref contextName, ref key);
            Dictionary<string, Dictionary<string, string>> contexts;
            if (!LocalizedStringTable.TryGetValue(CultureLevel.User, out contexts))
            {
                contexts = new Dictionary<string, Dictionary<string, string>>();
                LocalizedStringTable[CultureLevel.User] = contexts;
            }
            Dictionary<string, string> contextDictionary;
            if (!contexts.TryGetValue(contextName, out contextDictionary))
            {
                contextDictionary = new Dictionary<string, string>();
                contexts[contextName] = contextDictionary;
            }
            if (!string.IsNullOrEmpty(value))
                contextDictionary[key] = value;
            else if (contextDictionary.ContainsKey(key))
                contextDictionary.Remove(key);
        }

        /// <summary>
        /// Rewrites both arguments in place when a link exists for "contextName.key" and its target
        /// splits into exactly two parts; a target with any other shape leaves the arguments
        /// unchanged.
        /// </summary>
        public bool TryGetLink(ref string contextName, ref string key)
        {
            bool bRetVal = false;
            string strKey = string.Empty;
            string[] keys;
            if (LinkToItems.TryGetValue(contextName + "." + key, out strKey))
            {
                keys = strKey.Split('.');
                if (2 == keys.Length)
                {
                    contextName = keys[0];
                    key = keys[1];
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// The limit comes from the Default text length. Labels and headings may reach max(len + 5,
        /// 3 * len / 2), other strings max(len + 5, 2 * len). E.g. a 20-character label allows 30
        /// and a 20-character message allows 40; a 4-character label allows 9. Without a default
        /// there is no limit.
        /// </summary>
        public int MaxLocalizedStringLength(string contextName, string stringName)
        {
            int nLength = Int32.MaxValue;
            string strValue = GetLocalizedString(contextName, stringName, CultureLevel.Default);
            if (!string.IsNullOrEmpty(strValue))
            {
                if (stringName.ToLower().EndsWith("label") || stringName.ToLower().EndsWith("heading"))
                    nLength = Math.Max(strValue.Length + 5, 3 * strValue.Length / 2);
                else
                    nLength = Math.Max(strValue.Length + 5, 2 * strValue.Length);
            }
            return nLength;
        }

        /// <summary>
        /// this routine perpares the list of changed context string values in the form:
        ///     contexts<contextsName, strings<stringName, value>> 
        /// and calls the contextProvider to save them
        /// Note that the clear before we add them bessentially turns this call into a 
        /// total replace of the strings in our user language override.
        /// </summary>
        /// <param name="contexts">the updated list of context strings</param>
        /// <param name="licenseID">the licenseID to save them off under</param>
        /// <param name="uploadToServer">a flag to cause this to automcaticlly push the changes
        /// to the server when done's</param>
        public void SaveCurrentUserContexts(Dictionary<string, Dictionary<string, string>> contexts,
            int licenseID, bool uploadToServer)
        {
            // Each value goes through SetLocalizedString, so empty values delete keys. User
            // entries not named in contexts keep their current values.
            foreach (string strContext in contexts.Keys)
            {
                Dictionary<string, string> strings = contexts[strContext];
                foreach (string key in strings.Keys)
                    SetLocalizedString(strContext, key, strings[key]);
            }
            // Persists the whole User level, optionally uploads it, then relocalizes registered
            // items so edits appear at once.
            SaveContexts(LocalizedStringTable[CultureLevel.User], UserLanguageFile, licenseID, uploadToServer);
            LocalizeItems();
        }

        public void SaveDefaultContexts()
        {
            // DefaultLanguageFile lies two folders above the application path and is created on
            // demand.
            SaveContexts(LocalizedStringTable[CultureLevel.Default], DefaultLanguageFile, 0, false);
        }

        /// <summary>
        /// Writes a marker language file, "xx", in which each English string is wrapped in "**",
        /// e.g. "Fold" becomes "**Fold**", so untranslated or hard-coded text stands out. Switching
        /// to English drops both override tables, so the User copy has only empty values and
        /// GetLocalizedString resolves to Default text. Restoring the saved language reloads the
        /// tables and relocalizes items; if it was already English, the setter does nothing.
        /// </summary>
        public void SaveMartianContexts()
        {
            string strSaveLang = LanguageName;
            LanguageName = "en";
            Dictionary<string, Dictionary<string, string>> enContexts = LoadContexts(DefaultLanguageFile);
            Dictionary<string, Dictionary<string, string>> martianContexts = GetCopyOfContexts(CultureLevel.User);

            foreach (string strContextName in enContexts.Keys)
            {
                Dictionary<string, string> contextDictionary = null;
                Dictionary<string, string> martianDictionary = null;
                // Only contexts present both in the default file and in the Default level are
                // marked.
                if (enContexts.TryGetValue(strContextName, out contextDictionary) &&
                    martianContexts.TryGetValue(strContextName, out martianDictionary))
                {
                    foreach (string strKey in contextDictionary.Keys)
                        martianDictionary[strKey] = "**" + GetLocalizedString(strContextName, strKey) + "**";
                }
            }
            SaveContexts(martianContexts, MartianLanguageFile, 0, false);
            LanguageName = strSaveLang;
        }

        /// <summary>
        /// Overwrites file with a LocalizedStrings root carrying language and a UTC date and time
        /// stamp, plus licenseID only when positive. Contexts become Context elements and strings
        /// become String elements with a name attribute. Empty contexts are skipped, and empty
        /// values are written as empty elements, which LoadContexts later ignores.
        /// </summary>
        public void SaveContexts(Dictionary<string, Dictionary<string, string>> contexts,
            string file, int licenseID, bool uploadToServer)
        {
            XmlDocument xmlStrings = new XmlDocument();
            xmlStrings.LoadXml(string.Format("<?xml version='1.0' ?><LocalizedStrings/>"));
            if (0 < licenseID)
                xmlStrings.DocumentElement.SetAttribute("licenseID", licenseID.ToString());
            xmlStrings.DocumentElement.SetAttribute("language", LanguageName);
            xmlStrings.DocumentElement.SetAttribute("date", DateTime.Today.ToUniversalTime().ToShortDateString());
            xmlStrings.DocumentElement.SetAttribute("time", DateTime.Now.ToUniversalTime().ToLongTimeString());

            foreach (string strContextName in contexts.Keys)
            {
                Dictionary<string, string> strings = contexts[strContextName];
                if (0 == strings.Count)
                    continue;

                XmlElement xmlContext = xmlStrings.CreateElement("Context");
                xmlContext.SetAttribute("name", strContextName);
                xmlStrings.DocumentElement.AppendChild(xmlContext);

                foreach (string strStringName in strings.Keys)
                {
                    XmlElement xmlString = xmlStrings.CreateElement("String");
                    string strValue = strings[strStringName];
                    xmlString.SetAttribute("name", strStringName);
                    if (!string.IsNullOrEmpty(strValue))
                        xmlString.InnerText = strValue;

                    xmlContext.AppendChild(xmlString);
                }
            }
            xmlStrings.Save(file);

            if (uploadToServer)
                UploadUserStrings(file, licenseID);
        }

        /// <summary>
        /// Copies the file to a data-folder name of
        /// year-month-day-hour-minute-second-license-language.xml and uploads that copy through
        /// FileUtil. Any exception is logged as a warning and swallowed, so a failed upload never
        /// reaches the caller, and the copy may remain on disk.
        /// </summary>
        private void UploadUserStrings(string file, int licenseID)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string tempFile = Path.Combine(FileUtil.DataFolder,
                    string.Format("{0:0000}-{1:00}-{2:00}-{3:00}-{4:00}-{5:00}-{6}-{7}.xml",
                        dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second, licenseID, LanguageName));
                if (File.Exists(tempFile))
                    File.Delete(tempFile);
                File.Copy(file, tempFile);
                FileUtil.UploadFileToWebServer(tempFile, "userstrings@host.example", "YOUR_PASSWORD", false, true);
                File.Delete(tempFile);
            }
            catch (Exception e)
            {
                log.Warn(e.Message);
                log.Warn(e.StackTrace);
            }

        }

        /// <summary>
        /// Moves any existing Application file aside to temp.xml before downloading. If a new file
        /// appears, the backup is deleted, the Application level is reloaded from it, and the
        /// method returns true. Otherwise the backup is moved back and the method returns false.
        /// Exceptions are logged and also give false.
        /// </summary>
        public bool DownloadAppStrings()
        {
            bool bRetVal = false;
            try
            {
                log.Debug("Starts");
                DateTime dt = DateTime.Now;
                string appStringsFilename = ApplicationLanguageFile;
                string tempFilename = Path.Combine(FileUtil.DataFolder, "temp.xml");
                if (File.Exists(tempFilename))
                    File.Delete(tempFilename);

                if (File.Exists(appStringsFilename))
                {
                    log.DebugFormat("AppStrings file exists: {0}", appStringsFilename);
                    File.Move(appStringsFilename, tempFilename);
                    log.DebugFormat("moved to {0}", tempFilename);
                }

                FileUtil.DownloadFileFromWebServer(appStringsFilename, "appstrings@host.example", "YOUR_PASSWORD", false, true);

                if (File.Exists(appStringsFilename))
                {
                    log.Debug("app strings file downloaded");
                    File.Delete(tempFilename);
                    LocalizedStringTable[CultureLevel.Application] = LoadContexts(ApplicationLanguageFile);
                    bRetVal = true;
                }
                else if (File.Exists(tempFilename))
                {
                    log.Debug("app strings file not downloaded");
                    File.Move(tempFilename, appStringsFilename);
                }
            }
            catch (Exception e)
            {
                log.Warn(e.Message);
                log.Warn(e.StackTrace);
                bRetVal = false;
            }
            log.DebugFormat("returns {0}", bRetVal);
            return bRetVal;
        }

        private Dictionary<string, Dictionary<string, string>> LoadContexts(string file)
        {
            Dictionary<string, Dictionary<string, string>> contexts = new Dictionary<string,Dictionary<string,string>>();

            // A missing file yields an empty table, not an error, so callers can assign the result
            // directly.
            if (!File.Exists(file))
                return contexts;

            // helps us skip out on the length requirements for the default
            bool bDefault = 0 == string.Compare(Path.GetFileName(file), "DefaultStrings.xml", true);

            try
            {
                XmlDocument xml = new XmlDocument();
                // With no resolver, the document's DTDs and external entities are not fetched
                // while loading.
                xml.XmlResolver = null;
                xml.Load(file);

                foreach (XmlElement xmlElem in xml.DocumentElement)
                {
                    if ("Context" == xmlElem.Name)
                    {
                        string strContext = xmlElem.GetAttribute("name");
                        Dictionary<string, string> strings = new Dictionary<string, string>();

                        foreach (XmlElement xmlValue in xmlElem)
                        {
                            if ("String" == xmlValue.Name)
                            {
                                string strKey = xmlValue.GetAttribute("name");
                                string strValue = xmlValue.InnerText;
                                // A string is kept only if its name and value are non-empty and,
                                // outside the default file, the value fits
                                // MaxLocalizedStringLength. E.g. a translation of 10 characters
                                // for a label whose default is "Fold" exceeds the limit of 9 and
                                // is dropped.
                                if ((bDefault || strValue.Length <= MaxLocalizedStringLength(strContext,strKey)) &&
                                    !string.IsNullOrEmpty(strKey) && !string.IsNullOrEmpty(strValue))
                                    strings[strKey] = strValue;
                            }
                        }
                        // we can't save empty string dictionaries... Trust me on this, it's not worth it.
                        if (0 < strings.Count)
                            contexts[strContext] = strings;
                    }
                }
            }
            catch (Exception e)
            {
                // Load errors are only written to the console; the contexts parsed before the
                // error are still returned.
                System.Console.WriteLine(e.Message);
            }
            return contexts;
        }

        /// <summary>
        /// Three passes, so every item's OnBeginLocalize runs before any property is set and every
        /// OnEndLocalize runs after all are set.
        /// </summary>
        public void LocalizeItems()
        {
            foreach (ILocalizable item in LocalizableItems)
                item.OnBeginLocalize();
            foreach (ILocalizable item in LocalizableItems)
                LocalizeItem(item);
            foreach (ILocalizable item in LocalizableItems)
                item.OnEndLocalize();
        }

        /// <summary>
        /// The context is the runtime type name, matching the keys RegisterAssembly stores. Each
        /// attributed property receives the resolved text, or "{PropertyName}" when none is found.
        /// </summary>
        private void LocalizeItem(ILocalizable item)
        {
            string contextName = item.GetType().Name;
            foreach (PropertyInfo pInfo in item.GetType().GetProperties())
            {
                foreach (LocalizedStringAttribute attribute in
                    pInfo.GetCustomAttributes(typeof(LocalizedStringAttribute), true))
                {
                    string strValue = GetLocalizedString(contextName, pInfo.Name);
                    if (!string.IsNullOrEmpty(strValue))
                        pInfo.SetValue(item, strValue, null);
                    else
                        pInfo.SetValue(item, TOKEN_START + pInfo.Name + TOKEN_END, null);
                }
            }
        }

        /// <summary>
        /// Finds each "{...}" pair in order. A "Context.Key" that resolves replaces every
        /// occurrence of that macro, and scanning restarts from index 0, so macros inside the
        /// inserted text are expanded too. E.g. "Hi {MainForm.Title}!" with Title "Lobby" becomes
        /// "Hi Lobby!". Unresolved or malformed tokens are passed over one character at a time.
        /// </summary>
        private string LocalizeMacroString(string src)
        {
            string strReturn = src;
            int nLast = 0;
            while (0 <= (nLast = strReturn.IndexOf(TOKEN_START, nLast)) && 
                nLast < strReturn.IndexOf(TOKEN_END, nLast))
            {
                int nEnd = strReturn.IndexOf(TOKEN_END, nLast);
                string key = strReturn.Substring(nLast + TOKEN_START.Length, nEnd - nLast - TOKEN_START.Length);
                string[] keys = key.Split('.');
                if (2 == keys.Length)
                {
                    string strValue = GetLocalizedString(keys[0], keys[1]);
                    // Unresolved lookups come back as "{key}", so any value starting with the
                    // token is treated as unresolved and left in place.
                    if (!strValue.StartsWith(TOKEN_START))
                    {
                        strReturn = strReturn.Replace(TOKEN_START + key + TOKEN_END, strValue);
                        nLast = -1;
                    }
                }
                ++nLast;
            }
            return strReturn;
        }

        private string LocalizeImagePath(string src)
        {
            string strReturn = src;
            int nIndex = src.IndexOf("res://SitNGoWizard");
            if (0 < nIndex)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string strPath = Path.GetDirectoryName(assembly.Location);
                strReturn = src.Replace("res://", "res://" + strPath + "\\");
            }
            return strReturn;
        }

        #endregion // Methods
        #region File Management Stuff

        private string ApplicationLanguageFile
        {
            // E.g. "fr" gives AppStrings_fr.xml in the data folder's Languages directory; the user
            // counterpart below differs only in its prefix.
            get { return Path.Combine(LocalDataLanguagesFolder, "AppStrings_" + LanguageName + ".xml"); }
        }

        private string UserLanguageFile
        {
            get { return Path.Combine(LocalDataLanguagesFolder, "UserStrings_" + LanguageName + ".xml"); }
        }

        private string DefaultLanguageFile
        {
            get {
                string strLanguagesPath = Path.Combine(FileUtil.AppicationPath, @"..\..\Languages");
                if (!Directory.Exists(strLanguagesPath)) 
                    Directory.CreateDirectory(strLanguagesPath);
                return Path.Combine(strLanguagesPath, "DefaultStrings.xml"); }
        }

        private string MartianLanguageFile
        {
            // Uses the fixed language code "xx", so the marker strings load like any other
            // application language file.
            get { return Path.Combine(LocalDataLanguagesFolder, "AppStrings_" + "xx" + ".xml"); }
        }

        private string ApplicationLanguageFolder
        {
            get
            {
                // Creates the Languages folder under the application path on first use.
                string strLangFolder = Path.Combine(FileUtil.AppicationPath, "Languages");
                if (!Directory.Exists(strLangFolder))
                    Directory.CreateDirectory(strLangFolder);
                return strLangFolder;
            }
        }

        private string LocalDataLanguagesFolder
        {
            get
            {
                // Each read creates the folder if it is missing, so the file-name properties above
                // touch the disk every time.
                string strLangFolder = Path.Combine(FileUtil.DataFolder, "Languages");
                if (!Directory.Exists(strLangFolder))
                    Directory.CreateDirectory(strLangFolder);
                return strLangFolder;
            }
        }

        #endregion File Management Stuff

        #region CultureLevel Stuff

        /// <summary>
        /// Used only as individual dictionary keys into the string table; lookup precedence is
        /// User, then Application, then Default, regardless of the numeric values.
        /// </summary>
        [Flags] public enum CultureLevel
        {
            Default = 0x00,
            Application = 0x01,
            User = 0x02,
        }

        #endregion CultureLevel Stuff
    }
}
