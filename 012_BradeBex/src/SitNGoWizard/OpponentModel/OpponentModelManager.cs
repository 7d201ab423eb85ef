/*
 * Keeps one shared, lazily created catalogue of opponent models, keyed by display name, plus a
 * separate set of hand range surveys. The first read of OpponentModels fills the model dictionary.
 * It holds five standard rule-based models, built from one embedded average model, and a custom
 * model for each XML file in the custom folder. Surveys are loaded the same way from their own
 * folder on first read of HandRangeSurveys. The name lists, default-model lookups and deletion all
 * go through these cached dictionaries, so files added on disk after the first load are not seen.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SitNGoWizard.General;
using SitNGoWizard.Localization;

namespace SitNGoWizard.OpponentModel
{
    public class OpponentModelManager
    {
        /// <summary>
        /// Holds both standard and custom models under their names, stays null until first read
        /// through OpponentModels, and afterwards is changed only by DeleteOpponentModel.
        /// </summary>
        private Dictionary<String, IOpponentModel> _opponentModels;
        /// <summary>
        /// Survey models keyed by file name without extension; null until HandRangeSurveys is first
        /// read.
        /// </summary>
        private Dictionary<String, CustomOpponentModel> _handRangeSurveys;
        /// <summary>
        /// Null or empty means the localized average name is used, as the getter below resolves it.
        /// </summary>
        private String _defaultModelName;

        #region Singleton
        private static OpponentModelManager _instance;
        /// <summary>
        /// The instance is created on first access and the private constructor blocks other
        /// creation, so every caller shares the same cached dictionaries.
        /// </summary>
        public static OpponentModelManager Instance
        {
            get
            {
                if (_instance == null) 
                {
                    _instance = new OpponentModelManager();
                } // end if
                return _instance;
            }
        }
        private OpponentModelManager() 
        { 
        }
        #endregion

        /// <summary>
        /// Lists only custom models whose IsValid is true, because it reads the filtered
        /// CustomOpponentModels, and sorts them with the default string comparison.
        /// </summary>
        public List<String> CustomOpponentModelNames
        {
            get
            {
                List<String> names = new List<String>();
                Dictionary<String, CustomOpponentModel> opponentModels = this.CustomOpponentModels;
                foreach (String name in opponentModels.Keys)
                {
                    names.Add(name);
                } // end loop
                names.Sort();
                return names;
            }
        }

        /// <summary>
        /// Lists names from tightest to loosest; these are the same localized strings used as keys
        /// in LoadStandardOpponentModels, so they can be used to look up the models.
        /// </summary>
        public List<String> StandardOpponentModelNames
        {
            get
            {
                List<String> names = new List<string>();
                names.Add(Resources.GetString("OpponentModel_VeryTight"));
                names.Add(Resources.GetString("OpponentModel_Tight"));
                names.Add(Resources.GetString("OpponentModel_Average"));
                names.Add(Resources.GetString("OpponentModel_Loose"));
                names.Add(Resources.GetString("OpponentModel_VeryLoose"));
                return names;
            } // end property
        }

        /// <summary>
        /// Sorted custom names come first, then the standard names in their fixed order. If a
        /// custom file shares a standard name, that name appears twice, though the dictionary holds
        /// only the custom model.
        /// </summary>
        public List<String> OpponentModelNames
        {
            get
            {
                List<String> names = new List<string>();
                names.AddRange(this.CustomOpponentModelNames);
                names.AddRange(this.StandardOpponentModelNames);
                return names;
            } // end get
        }

        public Dictionary<String, IOpponentModel> OpponentModels
        {
            get
            {
                if (_opponentModels == null) { this.LoadOpponentModels(); } // end if
                return _opponentModels;
            }
        }

        /// <summary>
        /// A new dictionary is built on every read, so changes to it do not touch the cache. Custom
        /// models that fail IsValid stay in OpponentModels but are left out here.
        /// </summary>
        public Dictionary<String, CustomOpponentModel> CustomOpponentModels
        {
            get
            {
                Dictionary<String, CustomOpponentModel> opponentModels = new Dictionary<string, CustomOpponentModel>();
                foreach (String modelName in this.OpponentModels.Keys)
                {
                    IOpponentModel opponentModel = this.OpponentModels[modelName];
                    if (opponentModel is CustomOpponentModel)
                    {
                        CustomOpponentModel customOpponentModel = (CustomOpponentModel)opponentModel;
                        if (customOpponentModel.IsValid)
                        {
                            opponentModels[modelName] = customOpponentModel;
                        } // end if
                    } // end if
                }
                return opponentModels;
            }
        }

        public Dictionary<String, CustomOpponentModel> HandRangeSurveys
        {
            get
            {
                if (_handRangeSurveys == null) { this.LoadHandRangeSurveys(); } // end if
                return _handRangeSurveys;
            }
        }

        /// <summary>
        /// Returns the first survey in the dictionary's enumeration order whose tournament type and
        /// buy-in both match, or null when none match or no survey files exist.
        /// </summary>
        public CustomOpponentModel FindHandRangeSurvey(RuleBasedOpponentModel.TournamentTypeEnum tournamentType, RuleBasedOpponentModel.BuyInEnum buyIn)
        {
            CustomOpponentModel handRangeSurvey = null;
            Dictionary<String, CustomOpponentModel> handRangeSurveys = this.HandRangeSurveys;
            foreach (CustomOpponentModel survey in handRangeSurveys.Values)
            {
                if (survey.TournamentType == tournamentType && survey.BuyIn == buyIn)
                {
                    handRangeSurvey = survey;
                    break;
                } // end if
            } // end loop
            return handRangeSurvey;
        }

        #region DefaultOpponentModel
        /// <summary>
        /// The setter does not check the name, and an empty or null value makes the getter fall
        /// back to the average model's name.
        /// </summary>
        public String DefaultOpponentModelName
        {
            get
            {
                if (String.IsNullOrEmpty(_defaultModelName))
                {
                    _defaultModelName = Resources.GetString("OpponentModel_Average");
                } // end if
                return _defaultModelName;
            }
            set
            {
                _defaultModelName = value;
            }
        }
        /// <summary>
        /// TryGetValue leaves defaultModel null when the stored name is not a key, so callers can
        /// get null after setting an unknown name.
        /// </summary>
        public IOpponentModel DefaultOpponentModel
        {
            get 
            {
                IOpponentModel defaultModel;
                this.OpponentModels.TryGetValue(this.DefaultOpponentModelName, out defaultModel);
                return defaultModel;
            }
        }
        #endregion

        #region DefaultHeroOpponentModel
        public String DefaultHeroOpponentModelName
        {
            get
            {
                return Resources.GetString("OpponentModel_VeryTight");
            }
        }
        /// <summary>
        /// Resolves to the very tight standard model unless a custom file with that same name
        /// replaced it during loading.
        /// </summary>
        public IOpponentModel DefaultHeroOpponentModel
        {
            get
            {
                IOpponentModel defaultModel;
                this.OpponentModels.TryGetValue(this.DefaultHeroOpponentModelName, out defaultModel);
                return defaultModel;
            }
        }
        #endregion

        /// <summary>
        /// Only custom models are removed. Standard models and unknown names leave both the
        /// dictionary and the disk unchanged. The file path is rebuilt as name plus ".xml", which
        /// matches how LoadCustomOpponentModels derives names from file names.
        /// </summary>
        public void DeleteOpponentModel(String name) 
        {
            IOpponentModel opponentModel;
            if (this.OpponentModels.TryGetValue(name, out opponentModel))
            {
                if (opponentModel is CustomOpponentModel)
                {
                    String path = Path.Combine(this.CustomOpponentModelFolder, name + ".xml");
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    } // end if
                    this.OpponentModels.Remove(name);
                } // end if
            } // end if
        }

        /// <summary>
        /// Creates the folder on each access if it is missing, so Directory.GetFiles in the loaders
        /// does not fail on a fresh data folder.
        /// </summary>
        public String CustomOpponentModelFolder
        {
            get 
            {
                String dataFolder = Path.Combine(FileUtil.DataFolder, "CustomOpponentModels");
                if (!Directory.Exists(dataFolder))
                {
                    Directory.CreateDirectory(dataFolder);
                } // end if
                return dataFolder;
            }
        }

        public String HandRangeSurveyFolder
        {
            get
            {
                String dataFolder = Path.Combine(FileUtil.DataFolder, "HandRangeSurveys");
                if (!Directory.Exists(dataFolder))
                {
                    Directory.CreateDirectory(dataFolder);
                } // end if
                return dataFolder;
            }
        }

        public void Load()
        {
        }

        public void Save()
        {
        }

        /// <summary>
        /// Order matters: standard models go in first, so a custom file with the same name as a
        /// standard model overwrites that entry.
        /// </summary>
        private void LoadOpponentModels()
        {
            if (_opponentModels == null)
            {
                _opponentModels = new Dictionary<string, IOpponentModel>();
                // Standard Opponent Models
                this.LoadStandardOpponentModels();
                // Custom Opponent Models
                this.LoadCustomOpponentModels();
            } // end if
        }

        /// <summary>
        /// The average model is parsed from the embedded resource text. The other four are derived
        /// from it with factors 0.20, 0.40, 0.60 and 0.80, where the smaller factors go with the
        /// tighter names.
        /// </summary>
        private void LoadStandardOpponentModels()
        {
            RuleBasedOpponentModel averageModel;
            using (StringReader reader = new StringReader(Properties.Resources.Average))
            {
                averageModel = new RuleBasedOpponentModel(Localization.Resources.GetString("OpponentModel_Average"), reader);
            }
            _opponentModels[Localization.Resources.GetString("OpponentModel_VeryTight")] = new RuleBasedOpponentModel(Localization.Resources.GetString("OpponentModel_VeryTight"), averageModel, 0.20);
            _opponentModels[Localization.Resources.GetString("OpponentModel_Tight")] = new RuleBasedOpponentModel(Localization.Resources.GetString("OpponentModel_Tight"), averageModel, 0.40);
            _opponentModels[Localization.Resources.GetString("OpponentModel_Average")] = averageModel;
            _opponentModels[Localization.Resources.GetString("OpponentModel_Loose")] = new RuleBasedOpponentModel(Localization.Resources.GetString("OpponentModel_Loose"), averageModel, 0.60);
            _opponentModels[Localization.Resources.GetString("OpponentModel_VeryLoose")] = new RuleBasedOpponentModel(Localization.Resources.GetString("OpponentModel_VeryLoose"), averageModel, 0.80);
        }

        /// <summary>
        /// Every XML file becomes a model named after its file name, for example "Shark.xml"
        /// becomes "Shark". Models are stored whether or not they are valid, and filtering happens
        /// later in CustomOpponentModels.
        /// </summary>
        private void LoadCustomOpponentModels()
        {
            String[] filePaths = Directory.GetFiles(this.CustomOpponentModelFolder, "*.xml");
            foreach (String filePath in filePaths)
            {
                String name = Path.GetFileNameWithoutExtension(filePath);
                CustomOpponentModel opponentModel = new CustomOpponentModel(name);
                opponentModel.Load(filePath);
                _opponentModels[name] = opponentModel;
            }
        }

        /// <summary>
        /// There is no null guard here, so a second call would throw away the cached surveys. Only
        /// the HandRangeSurveys getter calls it, and only when the field is null.
        /// </summary>
        private void LoadHandRangeSurveys()
        {
            _handRangeSurveys = new Dictionary<string, CustomOpponentModel>();
            String[] filePaths = Directory.GetFiles(this.HandRangeSurveyFolder, "*.xml");
            foreach (String filePath in filePaths)
            {
                String name = Path.GetFileNameWithoutExtension(filePath);
                CustomOpponentModel opponentModel = new CustomOpponentModel(name);
                opponentModel.Load(filePath);
                _handRangeSurveys[name] = opponentModel;
            }
        }
    } // end public class
} // end namespace
