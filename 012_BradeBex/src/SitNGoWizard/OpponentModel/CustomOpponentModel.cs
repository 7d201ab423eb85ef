using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using SitNGoWizard.General;
using SitNGoWizard.Localization;

namespace SitNGoWizard.OpponentModel
{
    /// <summary>
    /// User-edited rule-based model kept as XML. It also carries the hand range survey state: the
    /// saved key order and whether answers are sent.
    /// </summary>
    public class CustomOpponentModel : RuleBasedOpponentModel
    {
        protected const string ElemHandRangeSurvey = "HandRangeSurvey";
        protected const string ElemHandRangeKeys = "HandRangeKeys";
        protected const string ElemHandRangeKey = "HandRangeKey";
        protected const string AttrSendResults = "sendResults";

        private string _filePath;
        private bool _sendResultsToWizard;
        /// <summary>
        /// array of hand range keys in random order
        /// </summary>
        private int[] _handRangeKeys;
        /// <summary>
        /// a dictionary mapping a hand range key to the last hand rank sent for it
        /// </summary>
        private Dictionary<int, int> _sentHandRanks;
        private Random _random;

        /// <summary>
        /// Load runs before _random is assigned, so nothing reached from Load may read
        /// HandRangeKeys while the key array is empty. A missing file leaves the defaults and an
        /// empty _filePath, so Save then writes to the custom folder.
        /// </summary>
        public CustomOpponentModel(string name)
            : base(name)
        {
            _filePath = string.Empty;
            _sendResultsToWizard = true;

            Load(Path.Combine(OpponentModelManager.Instance.CustomOpponentModelFolder, Name + ".xml"));

            _random = new Random();
        }

        public CustomOpponentModel(TournamentTypeEnum tournamentType, BuyInEnum buyIn)
            : base(tournamentType, buyIn)
        {
            // Survey models get a path in the survey folder but are not loaded here. Save writes
            // back to that path.
            _filePath = Path.Combine(OpponentModelManager.Instance.HandRangeSurveyFolder, Name + ".xml");
            _sendResultsToWizard = true;

            _random = new Random();
        }

        /// <summary>
        /// Construct as a copy of an existing Opponent Model from a specified file
        /// </summary>
        /// <param name="file">rule based opponent model source file</param>
        /// <param name="src">rule based opponent model source</param>
        public CustomOpponentModel(string file, RuleBasedOpponentModel src)
            : base(Path.GetFileNameWithoutExtension(file), src)
        {
            _filePath = string.Empty;
            _sendResultsToWizard = true;

            _random = new Random();
        }

        public bool SendResultsToWizard
        {
            get { return _sendResultsToWizard; }
            set { _sendResultsToWizard = value; }
        }

        public int[] HandRangeKeys
        {
            get
            {
                // if an array of hand keys is not yet constructed
                // create it as a shuffle of all the possible hand keys
                if (null == _handRangeKeys || 0 >= _handRangeKeys.Length)
                {
                    // Built lazily and then kept, so the order stays fixed for the model's life
                    // and is saved with it. An empty array, including one loaded from a file, is
                    // rebuilt.
                    _handRangeKeys = new int[HandRanges.Count];
                    List<int> keys = new List<int>();
                    foreach (int key in HandRanges.Keys)
                    {
                        keys.Add(key);
                    }

                    // shuffle the new array
                    int i, j;
                    for (i = 0; i < _handRangeKeys.Length; i++)
                    {
                        // Each key is drawn without replacement from the remaining list, so every
                        // ordering is equally likely. For example, keys {4,7,9} might give
                        // [9,4,7].
                        j = _random.Next(0, keys.Count);
                        _handRangeKeys[i] = keys[j];
                        keys.RemoveAt(j);
                    }
                }

                return _handRangeKeys;
            }
        }

        /// <summary>
        /// Position in the shuffled order of the first key whose range is negative, or -1 when none
        /// is. Example: ranges [0.3, -1, 0.4] in key order give 1.
        /// </summary>
        public int FirstInvalidHandRangeKeyIndex
        {
            get
            {
                int i = 0;
                for (i = 0; i < HandRangeKeys.Length; i++)
                {
                    if (0 > HandRanges[HandRangeKeys[i]])
                    {
                        break;
                    }
                }

                if (i >= HandRangeKeys.Length)
                {
                    // there were no invalid entries
                    return -1;
                }

                return i;
            }
        }

        /// <summary>
        /// Return the name (to comply with cell editing in grid view)
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public void Load(string file)
        {
            try
            {
                // A missing file is not an error; the model keeps what it had and _filePath is
                // left unchanged.
                if (File.Exists(file))
                {
                    _filePath = file;
                    using (StreamReader sr = new StreamReader(file))
                    {
                        Load(sr);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Load the opponent model from an XML document
        /// </summary>
        /// <param name="doc">the XML document</param>
        /// <returns>true if loaded successfully</returns>
        public override bool Load(XmlDocument doc)
        {
            // Base settings are read first. The survey block only adds the send flag and the saved
            // key order.
            base.Load(doc);

            bool bRet = true;
            XmlElement documentElem = doc.DocumentElement;
            List<int> handRangeKeys = new List<int>();
            foreach (XmlElement handRangeSurveyElem in documentElem)
            {
                if (ElemHandRangeSurvey == handRangeSurveyElem.Name)
                {
                    if (handRangeSurveyElem.HasAttribute(AttrSendResults))
                    {
                        // bool.Parse accepts only True or False, in any case. Save writes
                        // bool.ToString, which matches.
                        _sendResultsToWizard = bool.Parse(handRangeSurveyElem.GetAttribute(AttrSendResults));
                    }
                    foreach (XmlElement handRangeKeysElem in handRangeSurveyElem)
                    {
                        if (ElemHandRangeKeys == handRangeKeysElem.Name)
                        {
                            foreach (XmlElement handRangeKeyElem in handRangeKeysElem)
                            {
                                if (ElemHandRangeKey == handRangeKeyElem.Name)
                                {
                                    handRangeKeys.Add(int.Parse(handRangeKeyElem.InnerText));
                                }
                            }
                        }
                    }

                    // A saved order replaces any shuffle, so a resumed survey keeps the same key
                    // order. Keys from several survey elements end up joined in one array.
                    _handRangeKeys = handRangeKeys.ToArray();
                }
            }

            return bRet;
        }

        /// <summary>
        /// Save changes to the current file
        /// </summary>
        public override void Save()
        {
            // With no path from loading or the survey constructor, the model is saved as its name
            // plus .xml in the custom folder.
            if (string.IsNullOrEmpty(_filePath))
            {
                Save(Path.Combine(OpponentModelManager.Instance.CustomOpponentModelFolder, Name + ".xml"));
            }
            else
            {
                Save(_filePath);
            }
        }

        public override void Save(XmlDocument doc)
        {
            // The survey element is appended to the root after everything the base writes.
            base.Save(doc);

            XmlElement handRangeSurveyElem = doc.CreateElement(ElemHandRangeSurvey);
            handRangeSurveyElem.SetAttribute(AttrSendResults, SendResultsToWizard.ToString());

            XmlElement handRangeKeysElem = doc.CreateElement(ElemHandRangeKeys);
            int i = 0;
            // Reading HandRangeKeys here creates the shuffle if none exists yet, so the order is
            // persisted on the first save.
            foreach (int handRangeKey in HandRangeKeys)
            {
                i++;

                XmlElement handRangeKeyElem = doc.CreateElement(ElemHandRangeKey);
                handRangeKeyElem.InnerText = handRangeKey.ToString();
                handRangeKeysElem.AppendChild(handRangeKeyElem);
            }
            handRangeSurveyElem.AppendChild(handRangeKeysElem);

            doc.DocumentElement.AppendChild(handRangeSurveyElem);
        }

        public void SendToWizardHome(int licenseID, int key)
        {
            // Any exception, including a key missing from HandRanges, ends the call and records
            // nothing.
            try
            {
                // Sent ranks live only in memory, so a new instance sends every key again.
                if (null == _sentHandRanks)
                {
                    _sentHandRanks = new Dictionary<int, int>();
                }

                // get the double precision hand strength value
                double handStrength = HandRanges[key];

                // use the current hand ranking system to convert it to a hand rank
                int handRank = HandRankingManager.Instance.CurrentHandRanking.ToHandRank(handStrength);

                // A post is made only when this key has no recorded rank or its rank changed since
                // the last send.
                int lastHandRank = -1;

                // if we haven't already sent this hand rank for this hand key
                if (!_sentHandRanks.TryGetValue(key, out lastHandRank) || lastHandRank != handRank)
                {
                    // parse out the values from the hand key
                    int numActive;
                    OpponentModel.RuleBasedOpponentModel.Position pos;
                    OpponentModel.RuleBasedOpponentModel.OpponentAction act;
                    int actionAmount;
                    OpponentModel.RuleBasedOpponentModel.FromKey(key, out numActive, out pos, out act, out actionAmount);


                    // Field order is the request format: license, tournament type, buy-in, active
                    // count, position, action amount, action, hand rank. The rank is recorded only
                    // after the post returns, so a post that throws is tried again next time.
                    string post = string.Format("{0}/{1}/{2}/{3}/{4}/{5}/{6}/{7}",
                                                licenseID,
                                                (int)TournamentType,
                                                (int)BuyIn,
                                                numActive,
                                                (int)pos,
                                                actionAmount,
                                                (int)act,
                                                handRank);

                    // send the hand rank
                    WebConnection.PostWebRequest("http://survey.example/query/hand_range_survey.php/", post);

                    // finally update our dictionary
                    _sentHandRanks[key] = handRank;
                }
            }
            catch (Exception)
            {
            }
        }

        #region Static Members

        /// <summary>
        /// Returns a string valid for display based on a particular enum value
        /// </summary>
        public static string TournamentTypeToDisplayName(TournamentTypeEnum type)
        {
            // Resource keys are built from enum member names, so renaming a member needs a
            // matching resource entry.
            string strName = Enum.GetName(typeof(TournamentTypeEnum), type);
            return Localization.Resources.GetString("HandRangeSurvey_TournamentType_" + strName);
        }

        /// <summary>
        /// Returns an enum value based on the contents of a string valid for display
        /// </summary>
        public static TournamentTypeEnum TournamentTypeFromDisplayName(string displayName)
        {
            // STT_Full is returned when no display name matches. The comparison ignores case using
            // the current culture.
            TournamentTypeEnum type = TournamentTypeEnum.STT_Full;
            Array typeValues = Enum.GetValues(typeof(TournamentTypeEnum));
            for (int i = 0; i < typeValues.Length; i++)
            {
                string typeName = TournamentTypeToDisplayName((TournamentTypeEnum)typeValues.GetValue(i));
                if (0 == string.Compare(typeName, displayName, true))
                {
                    type = (TournamentTypeEnum)typeValues.GetValue(i);
                    break;
                }
            }

            return type;
        }

        /// <summary>
        /// Returns an array of strings valid for display
        /// </summary>
        public static string[] TournamentTypeDisplayNames
        {
            get
            {
                // Names follow Enum.GetValues order, which is sorted by underlying value.
                Array typeValues = Enum.GetValues(typeof(TournamentTypeEnum));
                string[] names = new string[typeValues.Length];
                for (int i = 0; i < typeValues.Length; i++)
                {
                    TournamentTypeEnum type = (TournamentTypeEnum)typeValues.GetValue(i);
                    names[i] = TournamentTypeToDisplayName(type);
                }

                return names;
            }
        }

        /// <summary>
        /// Returns a string valid for display based on a particular enum value
        /// </summary>
        public static string BuyInToDisplayName(BuyInEnum type)
        {
            string strName = Enum.GetName(typeof(BuyInEnum), type);
            return Localization.Resources.GetString("HandRangeSurvey_BuyIn_" + strName);
        }

        /// <summary>
        /// Returns an enum value based on the contents of a string valid for display
        /// </summary>
        public static BuyInEnum BuyInFromDisplayName(string displayName)
        {
            // Low is returned when no display name matches, and case is ignored.
            BuyInEnum type = BuyInEnum.Low;
            Array typeValues = Enum.GetValues(typeof(BuyInEnum));
            for (int i = 0; i < typeValues.Length; i++)
            {
                string typeName = BuyInToDisplayName((BuyInEnum)typeValues.GetValue(i));
                if (0 == string.Compare(typeName, displayName, true))
                {
                    type = (BuyInEnum)typeValues.GetValue(i);
                    break;
                }
            }

            return type;
        }

        /// <summary>
        /// Returns an array of strings valid for display
        /// </summary>
        public static string[] BuyInDisplayNames
        {
            get
            {
                Array typeValues = Enum.GetValues(typeof(BuyInEnum));
                string[] names = new string[typeValues.Length];
                for (int i = 0; i < typeValues.Length; i++)
                {
                    BuyInEnum type = (BuyInEnum)typeValues.GetValue(i);
                    names[i] = BuyInToDisplayName(type);
                }

                return names;
            }
        }

        #endregion
    }
}
