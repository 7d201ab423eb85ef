/*
 * Checks for product updates and keeps reminder state in the current user's registry. FindUpdate
 * reads an XML list of products from UpdateFolder, and HasUpdate and IsReminderDue build on it.
 * IsReminderDue also compares the date written by SaveReminderDate against a 15-day interval.
 * ReadRegistryValue and WriteRegistryValue read and write string values under the same Parameters
 * subkey, creating the keys when they are missing.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using CalleDor;
using UpdateManifest;
using CalleDor._;
using Npgsql;

namespace RegistryUpdates
{
    class UpdateChecker
    {
        /// <summary>
        /// Used as a folder path: the XML list and each update's FullPath are built from it.
        /// </summary>
        internal static string UpdateFolder = "UPDATE_FOLDER";

        internal static UpdateInfo FindUpdate(string productKey)
        {
            XmlDocument document = new XmlDocument();
            // With no resolver, the document's external DTDs and entities are not fetched.
            document.XmlResolver = null;

            // FullPath below joins the file name to UpdateFolder the same way.
            document.Load(System.IO.Path.Combine(UpdateFolder, "UpdatesInfo.xml"));
            XmlNodeList products = document.GetElementsByTagName("Product");
            foreach (XmlNode product in products)
            {
                // The product name is the first attribute and is compared ignoring case; the child
                // nodes are read by position: availability, then file name, then version.
                string productName = product.Attributes[0].Value.ToString();
                if (!productKey.ToLower().Equals(productName.ToLower()))
                    continue;
                UpdateInfo update = new UpdateInfo();

                update.IsAvailable = product.ChildNodes[0].InnerText.ToLower().Equals("true");
                if (!update.IsAvailable)
                    continue;
                update.FileName = product.ChildNodes[1].InnerText;
                update.FullPath = System.IO.Path.Combine(UpdateFolder, update.FileName);
                update.ProductKey = productKey;
                update.Version = product.ChildNodes[2].InnerText;
                int version = -1;
                if (int.TryParse(update.Version, out version))
                {
                    // Only an integer version above Mainf_Limit.currentVersion counts. With a
                    // current version of 12, "13" is returned, while "12" or "1.3" is skipped and
                    // the search goes on.
                    if (version > Mainf_Limit.currentVersion)
                        return update;
                }
            }
            // Null when no product matches, none is available, or no version is newer.
            return null;
        }

        internal static string ReadRegistryValue(string valueName)
        {
            try
            {
                Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CalleDor");
                Microsoft.Win32.RegistryKey parametersKey = softwareKey.CreateSubKey("Parameters");
                // A missing value makes GetValue return null, so ToString throws and the caller
                // gets an empty string.
                String value = parametersKey.GetValue(valueName).ToString();
                parametersKey.Close();
                softwareKey.Close();
                return value;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        internal static void WriteRegistryValue(string valueName, string value)
        {
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CalleDor");
            Microsoft.Win32.RegistryKey parametersKey = softwareKey.CreateSubKey("Parameters");
            parametersKey.SetValue(valueName, value);
            parametersKey.Close();
            softwareKey.Close();
        }

        internal static bool HasUpdate(string productKey)
        {
            return FindUpdate(productKey) != null;
        }

        internal static bool IsReminderDue(string productKey, bool checkInterval)
        {
            try
            {
                bool intervalElapsed = false;
                try
                {
                    Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CalleDor");
                    Microsoft.Win32.RegistryKey checksKey = softwareKey.CreateSubKey("LastDMChecks");
                    Object lastCheck = checksKey.GetValue("LastDMCheck_" + productKey);
                    DateTime lastCheckDate = DateTime.Now;
                    if (lastCheck != null)
                        DateTime.TryParse(lastCheck.ToString(), out lastCheckDate);

                    softwareKey.Close();
                    checksKey.Close();
                    if (lastCheck == null)
                        intervalElapsed = true;
                    else
                    {
                        TimeSpan elapsed = DateTime.Now.Subtract(lastCheckDate);

                        // For example, a check saved 10 days ago gives 10, which is below 15, so
                        // there is no reminder while checkInterval is true.
                        intervalElapsed = (elapsed.TotalDays >= 15);
                    }
                }
                catch (Exception ex)
                {
                    intervalElapsed = true;
                }

                // With checkInterval false, only the update matters. Errors from FindUpdate, such
                // as a missing XML file, end in false.
                return ((!checkInterval || intervalElapsed)
                            && HasUpdate(productKey));
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        internal static void SaveReminderDate(string productKey)
        {
            Microsoft.Win32.RegistryKey softwareKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\CalleDor");
            Microsoft.Win32.RegistryKey checksKey = softwareKey.CreateSubKey("LastDMChecks");
            // Only the date is kept, in the current culture's long format, and IsReminderDue
            // parses it back under the current culture. Days are therefore counted from that day's
            // midnight.
            checksKey.SetValue("LastDMCheck_" + productKey, DateTime.Now.ToLongDateString());
            checksKey.Close();
            softwareKey.Close();
        }
    }
}
