/*
 * Checks a remote XML feed for a newer release of a named product and keeps per-user state under
 * the current user's registry. FindUpdate downloads the feed and returns the first entry for the
 * product that is marked available and whose integer version exceeds ElbeNex.Mainf.currentVersion.
 * ShouldNotifyUpdate combines that result with a last-check date written by SaveCheckDate, so
 * calling SaveCheckDate after notifying restarts the 15-day wait. ReadSetting and WriteSetting
 * store string values under a registry subkey.
 */
namespace UpdateCheck {
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices;
    using Microsoft.Win32;
    using System.Xml;

    internal class UpdateChecker {

        /// <summary>
        /// Prefixed to both the feed path and each update's file name, so changing it moves both.
        /// </summary>
        internal static string BaseUrl = @"http://updates.example/";

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static UpdateInfo FindUpdate(string productName)
        {
            XmlDocument doc = new XmlDocument();
            List<UpdateInfo> updates = new List<UpdateInfo>();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            using (XmlReader reader = XmlReader.Create(BaseUrl + Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683344), readerSettings))
            {
                doc.Load(reader);
            }
            XmlNodeList nodes = doc.GetElementsByTagName(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683368));
            foreach (XmlNode node in nodes)
            {
                // Entries are read by position: the first attribute is the product name, and child
                // nodes 0, 1 and 2 hold the availability flag, file name and version.
                string s = node.Attributes[0].Value.ToString();
                if (!productName.ToLower().Equals(s.ToLower()))
                {
                    continue;
                }
                UpdateInfo toSend = new UpdateInfo();
                toSend.IsAvailable = node.ChildNodes[0].InnerText.ToLower().Equals(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683386));

                if (!toSend.IsAvailable)
                {
                    continue;
                }
                toSend.FileName = node.ChildNodes[1].InnerText;
                toSend.FullPath = BaseUrl + toSend.FileName;
                toSend.ProductKey = productName;
                toSend.Version = node.ChildNodes[2].InnerText;
                // A non-numeric version such as "1.2" fails TryParse and the entry is skipped.
                // With currentVersion 11, a feed version of 12 is returned.
                int cv = -1;
                if (int.TryParse(toSend.Version, out cv))
                {
                    if (cv > ElbeNex.Mainf.currentVersion)
                        return toSend;
                }
            }
            // Null means no entry matched, was available and was newer.
            return null;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string ReadSetting(string name)
        {
            try
            {
                RegistryKey root = Registry.CurrentUser.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683398));
                RegistryKey settings = root.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683458));
                // A missing value makes GetValue return null, so ToString throws and the catch
                // falls through to the default string.
                string ss = settings.GetValue(name).ToString();
                settings.Close();
                root.Close();
                return ss;
            }
            catch (Exception)
            {
            }
            return Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683474);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteSetting(string name, string value)
        {
            // CreateSubKey opens or creates each key, so writing works on first run.
            RegistryKey root = Registry.CurrentUser.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683482));

            RegistryKey settings = root.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683542));
            settings.SetValue(name, value);
            settings.Close();
            root.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool HasUpdate(string productName)
        {
            // Each call downloads and parses the feed again.
            return !(FindUpdate(productName) == null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ShouldNotifyUpdate(string productName, bool onlyAfterInterval)
        {
            try
            {
                bool daysPassed = false;
                try
                {
                    RegistryKey key22 = Registry.CurrentUser.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683558));
                    RegistryKey rdk2 = key22.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683618));
                    object key2 = rdk2.GetValue(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683634) + productName);
                    DateTime dat = System.DateTime.Now;
                    if (key2 != null)
                    {
                        // On a parse failure, TryParse sets dat to DateTime.MinValue, so the
                        // interval counts as passed.
                        DateTime.TryParse(key2.ToString(), out dat);
                    }
                    key22.Close();
                    rdk2.Close();
                    if (key2 == null)
                        daysPassed = true;
                    else
                    {
                        TimeSpan dat2 = System.DateTime.Now.Subtract(dat);
                        // A check saved 10 days ago gives false; 15 days or more gives true.
                        daysPassed = dat2.TotalDays >= 15.0;
                    }
                }
                catch (Exception)
                {
                    // Any registry failure is treated as the interval having passed.
                    daysPassed = true;
                }
                // When onlyAfterInterval is false, the date is ignored. Short-circuiting means the
                // feed is fetched only when the interval test passes, and a fetch failure is
                // caught and yields false.
                return ((onlyAfterInterval == false) || (daysPassed == true)) && UpdateChecker.HasUpdate(productName);
            }
            catch (Exception)
            {
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SaveCheckDate(string productName)
        {
            RegistryKey key22 = Registry.CurrentUser.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683678));
            RegistryKey rdk2 = key22.CreateSubKey(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683738));
            // ToLongDateString drops the time of day and depends on the current culture, which the
            // parse in ShouldNotifyUpdate must read back.
            rdk2.SetValue(Localization.UmnBl9NowZL9VDBifPl.AkAcWh3SMH(683754) + productName, System.DateTime.Now.ToLongDateString());
            rdk2.Close();
            key22.Close();
        }
    }
}
