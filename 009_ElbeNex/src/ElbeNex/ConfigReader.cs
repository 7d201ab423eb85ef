/*
 * Reads an encrypted XML configuration and turns it into a table of per-section settings objects
 * keyed by node path. DecryptStringDES opens a file and returns its DES-decrypted text, and
 * EncryptStringDES writes the reverse. GetConfigBetLevels and GetConfigSectionNameHasTable each
 * decrypt the file and load it into their own XmlDocument. GetConfigBetLevels supplies the list of
 * section paths, and the section reader turns each path into a ConfigSection by pulling attribute
 * text through the XmlDocument overload of getClippedText and parsing it into numbers, position
 * lists and range rows. The static key is what the encryptor always uses and what both readers
 * here pass to the decryptor. Many failures are swallowed and become null, an empty string or a
 * skipped entry rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.IO;
using System.Windows;
using System.Xml;
using System.Security.Cryptography;

namespace ElbeNex
{
    class ConfigReader
    {
        /// <summary>
        /// Used as both DES key and IV; its ASCII encoding yields one byte per character, and DES
        /// needs exactly eight. Changing it means files written with the old value no longer
        /// decrypt to the same text.
        /// </summary>
        static public string key = "\uDE21퐷퐻팼휸퀳턶켰";

        /// <summary>
        /// Returns the whole decrypted file as text, or null if opening, key setup, decryption or
        /// reading throws. The same string supplies the key and IV bytes, so sKey must encode to
        /// eight ASCII bytes.
        /// </summary>
        static public string DecryptStringDES(string sFileName, string sKey)
        {
            FileStream fsInput = null;
            try
            {
                fsInput = new FileStream(sFileName, FileMode.Open, FileAccess.Read);

                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
                DES.Key = ASCIIEncoding.ASCII.GetBytes(sKey);
                DES.IV = ASCIIEncoding.ASCII.GetBytes(sKey);
                ICryptoTransform desdecrypt = DES.CreateDecryptor();
                CryptoStream cryptostreamDecr = new CryptoStream(fsInput, desdecrypt, CryptoStreamMode.Read);
                // StreamReader decodes as UTF-8 by default, which matches the UTF-8 bytes the
                // encryptor writes.
                StreamReader sd = new StreamReader(cryptostreamDecr);
                string sTheBestKey = sd.ReadToEnd();
                sd.Close();
                // Closes early on success; the finally block closes again, and a second Close on a
                // FileStream does nothing.
                if (fsInput != null) fsInput.Close();
                return sTheBestKey;
            }
            catch (Exception e)
            {

            }
            finally
            {
                if (fsInput != null) fsInput.Close();
            }
            // Reached only when the try block threw, since the success path returns inside it.
            return null;
        }

        /// <summary>
        /// Creates or overwrites sFileName with the UTF-8 bytes of strCode, encrypted under
        /// ConfigReader.key rather than a caller-supplied key. Exceptions are swallowed, and
        /// FileMode.Create has already emptied an existing file, so a failure can leave it empty or
        /// partial.
        /// </summary>
        static public void EncryptStringDES(string sFileName, string strCode)
        {
            FileStream fsInput = null;
            string strKey = ConfigReader.key;
            
            try
            {
                fsInput = new FileStream(sFileName, FileMode.Create, FileAccess.Write);
                DESCryptoServiceProvider DES = new DESCryptoServiceProvider();

                DES.Key = ASCIIEncoding.ASCII.GetBytes(strKey);
                DES.IV = ASCIIEncoding.ASCII.GetBytes(strKey);
                ICryptoTransform desencrypt = DES.CreateEncryptor();
                CryptoStream cryptostreamEncr = new CryptoStream(fsInput, desencrypt, CryptoStreamMode.Write);

                UTF8Encoding textConverter = new UTF8Encoding();

                byte[] bTheBestKey = textConverter.GetBytes(strCode);
                // Bytes are fed one at a time; CryptoStream collects them into 8-byte blocks
                // before writing.
                foreach (byte b in bTheBestKey)
                    cryptostreamEncr.WriteByte(b);

                cryptostreamEncr.Flush();
                // FlushFinalBlock pads and writes the last block; without it the tail of the text
                // is lost and decryption fails on padding. The crypto stream itself is not closed,
                // so the underlying file stream is flushed and closed in finally.
                cryptostreamEncr.FlushFinalBlock();
            }

            catch (Exception e)
            {

            }
            finally
            {
                if (fsInput != null)
                {
                    fsInput.Flush();
                    fsInput.Close();
                }
            }
        }

        /// <summary>
        /// Returns the trimmed text between left and right in source, or "" when left is absent or
        /// anything throws. bLeftData chooses the last occurrence of left, otherwise the first, and
        /// an empty right means up to the end. For source "a=[1] b=[2]", left "[" and right "]":
        /// false gives x1 3 and x2 4, so "1"; true gives x1 9 and x2 10, so "2".
        /// </summary>
        static public string getClippedText(string source, string left, string right, bool bLeftData)
        {
            try
            {
                if (bLeftData)
                {
                    if (!source.Contains(left)) return "";
                    int x1 = source.LastIndexOf(left) + left.Length;
                    int x2;
                    // If right does not occur after x1, IndexOf gives -1, Substring gets a
                    // negative length and throws, and the catch returns "".
                    if (right == "") x2 = source.Length;
                    else x2 = source.IndexOf(right, x1);
                    return source.Substring(x1, x2 - x1).Trim();
                }
                else
                {
                    if (!source.Contains(left)) return "";
                    int x1 = source.IndexOf(left) + left.Length;
                    int x2;
                    if (right == "") x2 = source.Length;
                    else x2 = source.IndexOf(right, x1);
                    return source.Substring(x1, x2 - x1).Trim();
                }
            }
            catch
            {
                return "";
            }

        }

        /// <summary>
        /// Builds the section table keyed by node path. The config is decrypted and parsed here,
        /// and again inside GetConfigBetLevels.
        /// </summary>
        static public Hashtable GetConfigSectionNameHasTable(bool bBrowserless)
        {
            Hashtable hashSectionName = new Hashtable();

            XmlDocument doc = new XmlDocument();

            // bBrowserless picks which encrypted file beside CONFIG_FILE_PATH is read;
            // GetConfigBetLevels builds the same name, so the two must change together.
            string strTest = ConfigReader.DecryptStringDES(GlobalClass.CONFIG_FILE_PATH + "ꕞ" + (bBrowserless ? "쥊졗쉅큗ꉽꅾꝨꉥꉭ\uD926뵎빁둏" : ""), ConfigReader.key);
            doc.LoadXml(strTest);

            // Passing false drops the first three listed levels.
            List<string> listBetLevels = new List<string>(GetConfigBetLevels(bBrowserless, false));

            int SectionIndex = 0;

            if (bBrowserless)
            {
                // Each level expands into six paths, one per suffix, joined by a fixed separator.
                // Four suffixes are empty, so four of the six paths are identical. The first of
                // them is added, the other three make Hashtable.Add throw, and the catch below
                // drops them.
                List<string> listBetLevelsnew = new List<string>();
                string[] arrSuffixes = { "", "","","", "ꡯ鑿鍼险鵢魤" , "ꥮ鑿鍼酲鑫鍬"};
                foreach (string s in listBetLevels)
                {
                    foreach (string strSuffix in arrSuffixes)
                    {
                        listBetLevelsnew.Add(s + "\uE526혩\uE122" + strSuffix);
                    }
                                    
                }
                listBetLevels = listBetLevelsnew;
            }

            // Takes paths from the front, so they are processed in list order, and that order
            // fixes the SectionIndex numbering.
            while (listBetLevels.Count > 0)
            {
                // A parse failure or duplicate key abandons only this section; the loop continues
                // with the next path.
                try
                {
                    string node_path = listBetLevels[0];
                    listBetLevels.RemoveAt(0);
                    ConfigSection cfCurrent = new ConfigSection();
                    // Double.Parse uses the current culture and throws on empty text. So a missing
                    // node or attribute, which getClippedText reports as "", drops the whole
                    // section.
                    cfCurrent.RaiseOpenInBBMin = Double.Parse(getClippedText(doc, node_path, "ꁡ열ꉠ둤닭"));
                    cfCurrent.SqueezeInBBMin = Double.Parse(getClippedText(doc, node_path, "ꁡ열ꉡ둤닭"));
                    cfCurrent.RaiseOpenIEIBBMin = Double.Parse(getClippedText(doc, node_path, "ꁡ열ꉢ둤닭"));
                    cfCurrent.SqueezeIEIInBBMin = Double.Parse(getClippedText(doc, node_path, "ꁡ열ꉣ둤닭"));

                    // An empty max falls back to the matching min, so min and max are equal when
                    // max is absent.
                    string strRaiseOpenMax = getClippedText(doc, node_path, "");
                    cfCurrent.RaiseOpenInBBMax = strRaiseOpenMax.Equals("") ? cfCurrent.RaiseOpenInBBMin : Double.Parse(strRaiseOpenMax);
                    string strSqueezeMax = getClippedText(doc, node_path, "");
                    cfCurrent.SqueezeInBBMax = strSqueezeMax.Equals("") ? cfCurrent.SqueezeInBBMin : Double.Parse(strSqueezeMax);
                    string strRaiseOpenIEIMax = getClippedText(doc, node_path, "");
                    cfCurrent.RaiseOpenIEIBBMax = strRaiseOpenIEIMax.Equals("") ? cfCurrent.RaiseOpenIEIBBMin : Double.Parse(strRaiseOpenIEIMax);
                    string strSqueezeIEIMax = getClippedText(doc, node_path, "");
                    cfCurrent.SqueezeIEIInBBMax = strSqueezeIEIMax.Equals("") ? cfCurrent.SqueezeIEIInBBMin : Double.Parse(strSqueezeIEIMax);

                    cfCurrent.RaiseFoldInBBMax = Double.Parse(getClippedText(doc, node_path, "ꁡ열鞬淴镠늻닣"));
                    cfCurrent.SqueezeFoldInBBMax = Double.Parse(getClippedText(doc, node_path, "ꁡ열鞪淴镠늻닣"));
                    cfCurrent.RaiseFoldIEIInBBMax = Double.Parse(getClippedText(doc, node_path, "ꁡ열鞘淴镠늻닣"));
                    cfCurrent.SqueezeFoldIEIInBBMax = Double.Parse(getClippedText(doc, node_path, "ꁡ열鞨淴镠늻닣"));

                    cfCurrent.RaiseFoldMin = Double.Parse(getClippedText(doc, node_path, "쁃陹鵦鍼鱯툵륊"));
                    cfCurrent.SqueezeFoldMin = Double.Parse(getClippedText(doc, node_path, "쁃陹鵦鍼鱯툵땎"));
                    cfCurrent.RaiseFoldIEIMin = Double.Parse(getClippedText(doc, node_path, "쁃陹鵦鍼鱯턶륊"));
                    cfCurrent.SqueezeFoldIEIMin = Double.Parse(getClippedText(doc, node_path, "쁃陹鵦鍼鱯턶땎"));

                    // Category strings are stored as raw text; empty text is kept rather than
                    // rejected.
                    cfCurrent.RaiseOpenInBetCategory = getClippedText(doc, node_path, "鵦鍼");
                    cfCurrent.SqueezeInBetCategory = getClippedText(doc, node_path, "鵦鍼");

                    // Swaps one fixed marker substring for another before storing the values text.
                    cfCurrent.RaiseOpenInBetCategoryValues = getClippedText(doc, node_path, "鵦鍼").Replace("\uE122", "\uE023턶턲");
                    cfCurrent.RaiseOpenIEIInBetCategory = getClippedText(doc, node_path, "鵦鍼");
                    cfCurrent.SqueezeIEIInBetCategory = getClippedText(doc, node_path, "");
                    cfCurrent.SqueezeInBetCategoryValues = getClippedText(doc, node_path, "").Replace("\uE122", "\uE023턶턲");

                    // Comma-separated integers. Entries that fail to parse are skipped and repeats
                    // are kept once, so "1, 3,x,3" gives [1, 3].
                    string strHeroposition = getClippedText(doc, node_path, "거났");
                    char[] ch = {','};
                    string[] strHpQ = strHeroposition.Split(ch);
                    foreach (string s in strHpQ)
                    {
                        int nHeroPosition = 0;
                        if (Int32.TryParse(s, out nHeroPosition))
                        if (!cfCurrent.Heropositions.Contains(nHeroPosition))
                            cfCurrent.Heropositions.Add(nHeroPosition);
                    }

                    // Same rule as hero positions, filling a separate list.
                    string strVillainpositions = getClippedText(doc, node_path, "");
                    string[] strVpQ = strVillainpositions.Split(ch);
                    foreach (string s in strVpQ)
                    {
                        int nHeroPosition = 0;
                        if (Int32.TryParse(s, out nHeroPosition))
                            if (!cfCurrent.Villainpositions.Contains(nHeroPosition))
                                cfCurrent.Villainpositions.Add(nHeroPosition);
                    }

                    // Range rows have the form "amounts~pairs". Comma-separated numbers before the
                    // tilde go into an amount list, and comma-separated a_b pairs after it become
                    // two-element arrays. For example, "1,2.5~3_4,5_6" gives amounts [1, 2.5] and
                    // pairs [3, 4] and [5, 6].
                    try
                    {
                        String strRo = getClippedText(doc, node_path, "Rows");
                        // An empty row is skipped, leaving both of its lists empty.
                        if (!strRo.Equals(""))
                        {
                            // Without a tilde, IndexOf returns -1 and Substring throws. The inner
                            // catch then stops row parsing for this section but keeps the section
                            // with the rows already filled.
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeOpenIfRaise.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                // Each pair needs an underscore; a value without one makes index 1
                                // out of range and stops row parsing the same way.
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterRaiseOution.Add(xx);
                            }
                        }

                        // The remaining blocks repeat the layout of the first, each filling its
                        // own amount list and pair list.
                        strRo = getClippedText(doc, node_path, "Dolmit Rows");
                        if (!strRo.Equals(""))
                        {
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeOpenIfFold.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterFoldOution.Add(xx);
                            }
                        }

                        strRo = getClippedText(doc, node_path, "Remove Edge Rows");
                        if (!strRo.Equals(""))
                        {
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeSqueezeIfRaise.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterVsRaiseOution.Add(xx);
                            }
                        }

                        strRo = getClippedText(doc, node_path, "Dolmit Rows");
                        if (!strRo.Equals(""))
                        {
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeSqueezeIfFold.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterVsFoldOution.Add(xx);
                            }
                        }

                        strRo = getClippedText(doc, node_path, "");
                        if (!strRo.Equals(""))
                        {
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeIEIIfRaise.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterIEIRaiseOution.Add(xx);
                            }
                        }

                        strRo = getClippedText(doc, node_path, "");
                        if (!strRo.Equals(""))
                        {
                            string[] buffer_ = strRo.Substring(0, strRo.IndexOf('~')).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                cfCurrent.AmountBettingRangeIEIIfFold.Add(Double.Parse(s2));
                            }

                            buffer_ = strRo.Substring(strRo.IndexOf('~') + 1).Trim().Split(',');
                            foreach (String s2 in buffer_)
                            {
                                double[] xx = { Double.Parse(s2.Split('_')[0]), Double.Parse(s2.Split('_')[1]) };
                                cfCurrent.posFilterIEIFoldOution.Add(xx);
                            }
                        }
                        
                    }
                    catch (Exception e2)
                    {
                    }
      
                    cfCurrent.ToArroHashedNodePath = node_path;
                    // The index is taken and incremented before Add, so a path rejected as a
                    // duplicate still uses up a number. If every field parses, the first level's
                    // surviving paths get 0, 4 and 5.
                    cfCurrent.SectionIndex = SectionIndex++;
                    hashSectionName.Add(node_path, cfCurrent);
                }
                catch (Exception ee)
                { 
                }
            }

            // Sections that failed are simply absent; callers get no error signal.
            return hashSectionName;
        }

        /// <summary>
        /// Returns the comma-separated level names held in one attribute of the node selected by an
        /// empty path. With bUI true all names are returned. With bUI false the first three are
        /// dropped, which needs at least three names or GetRange throws.
        /// </summary>
        static public string[] GetConfigBetLevels(bool bBrowserless, bool bUI)
        {
            XmlDocument doc = new XmlDocument();

            string strTest = ConfigReader.DecryptStringDES(GlobalClass.CONFIG_FILE_PATH + "ꕞ" + (bBrowserless ? "쥊졗쉅큗ꉽꅾꝨꉥꉭ\uD926뵎빁둏" : ""), ConfigReader.key);
            doc.LoadXml(strTest);

            string strBetSizingConfigName = getClippedText(doc, "", "않ꁣꉭ饪齠蹱");

            string[] BetSizingConfigs = strBetSizingConfigName.Split(',');

        
            // Split always yields at least one element, even for "".
            if (!bUI)
            {
                return new List<string>(BetSizingConfigs).GetRange(3, BetSizingConfigs.Length-3).ToArray(); ;
            }

            return BetSizingConfigs;
        }



        /// <summary>
        /// Selects a node below the document element using left as the XPath and returns its
        /// fixed-name attribute, or "" when the node or attribute is missing. The format string
        /// uses only {0}, so right does not affect the result, and calls with the same left return
        /// the same text.
        /// </summary>
        static public string getClippedText(XmlDocument source, string left, string right)
        {
            XmlNode node_ = source.DocumentElement.SelectSingleNode(string.Format("{0}", left, right));
            if (node_ == null) return "";

            XmlAttribute attr_ = node_.Attributes["鍼ꙩ饪蹱鱧"];
            if (attr_ == null) return "";

            return attr_.Value;

        }
    }
}
