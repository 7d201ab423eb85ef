/*
 * Loads auto-rate profiles, which are text files with one rule per line, and classifies rows of
 * player statistics against them. Each rule maps a chain of statistic conditions to an icon
 * number. LoadProfile reads a file and turns each line into a rule through ParseRuleSet, numbering
 * the rules from 1. EvaluateRuleSet and GetMatchingRule then walk the rules in list order, and the
 * first rule that matches claims the player and increments its Count. Count lives on each rule and
 * only EvaluateRuleSet resets it, so GetMatchingRule calls also add to the same counters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BelteLin;

namespace DorviNia
{
    /// <summary>
    /// Holds the active rule list and the totals computed by the last EvaluateRuleSet call.
    /// </summary>
    public class AutoRate
    {
        /// <summary>
        /// Order matters because the first matching rule wins. LoadProfile replaces the whole list,
        /// and only when the entire file parses.
        /// </summary>
        public List<AutoRateRule> Rules;

        /// <summary>
        /// Rows whose hand count reaches the smallest MinHandCount among the rules, with that
        /// threshold capped at 1000.
        /// </summary>
        public long TotalPlayers;
        /// <summary>
        /// TotalPlayers minus the sum of every rule's Count. It is a plain difference, not a
        /// separate count of unmatched rows.
        /// </summary>
        public long UncategorizedPlayers;

        public AutoRate()
        {
            Rules = new List<AutoRateRule>();
        }

        /// <summary>
        /// Returns (display name, full path) pairs for files named "Autorate - *.txt" in
        /// Config\AutoRate beside the executing assembly. Only names containing "Holdem" and not
        /// "Trny" are kept. The display name is built by ordered plain substring replacements. For
        /// example, "Autorate - Holdem 6m NL-PL.txt" becomes "Holdem 6m NL-PL", then "Holdem 6-Max
        /// NL-PL", then "Holdem 6-Max - NL/PL".
        /// </summary>
        public List<Tuple<string, string>> GetHoldemProfiles()
        {
            List<Tuple<string, string>> filelist = new List<Tuple<string, string>>();
            string executing = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string folder = Path.Combine(executing, "Config\\AutoRate");
            DirectoryInfo d = new DirectoryInfo(folder);

            // If the folder does not exist, GetFiles throws DirectoryNotFoundException, and
            // nothing here catches it.
            FileInfo[] Files = d.GetFiles("Autorate - *.txt");
            foreach (FileInfo file in Files)
            {
                if (file.Name.Contains("Holdem") && !file.Name.Contains("Trny"))
                {
                    string desc = file.Name;
                    desc = desc.Replace("Autorate - ", "");
                    desc = desc.Replace(".txt", "");
                    desc = desc.Replace("6m", "6-Max");
                    desc = desc.Replace("FR", "Full-Ring");
                    desc = desc.Replace("HU", "Heads-Up");
                    desc = desc.Replace("FL", "- Limit");
                    desc = desc.Replace("NL-PL", "- NL/PL");
                    filelist.Add(new Tuple<string, string>(desc, file.FullName)); 
                }
            }

            return filelist;
        }

        /// <summary>
        /// Returns false on any exception and true otherwise. Rules are built in a local list and
        /// assigned to the field only after the last line, so a failed load leaves the previously
        /// loaded rules in place.
        /// </summary>
        public bool LoadProfile(string filename)
        {
            try
            {
                // This local list shadows the Rules field until the assignment at the end.
                List<AutoRateRule> Rules = new List<AutoRateRule>();
                StreamReader stream = File.OpenText(filename);
                string rule = stream.ReadLine();
                int ruleIndex = 1;

                while (rule != null)
                {
                    // ParseRuleSet returns null for a malformed line, and the next line then
                    // throws NullReferenceException. The catch block turns that into false, so one
                    // bad line rejects the whole profile.
                    AutoRateRule rset = ParseRuleSet(rule);
                    // Indexes are 1-based and follow line order in the file.
                    rset.Index = ruleIndex++;
                    Rules.Add(rset);
                    rule = stream.ReadLine();
                }

                stream.Close();
                this.Rules = Rules;
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A line splits at the case-sensitive text "IF". The part before it carries the icon
        /// number as its second space-separated token. The part after it is read token by token by
        /// a state machine. Each condition is: statistic, operator, value (or "Between" min AND
        /// max), then an ignored token, an integer sample size and another ignored token. AND or OR
        /// then joins the next condition. For example, the tokens "VP$IP &gt; 30 x 50 y" give VPIP
        /// &gt; 30 with MinSamples 50. A line with no "IF" throws when the second piece is indexed.
        /// </summary>
        private AutoRateRule ParseRuleSet(string ruleString)
        {
            AutoRateRule NewRuleSet = new AutoRateRule();

            string[] rulepieces = Regex.Split(ruleString, "IF");
            if (rulepieces == null || rulepieces.Length == 0 || rulepieces.Length > 2)
            {
                return null;
            }

            // Tokens are split on single spaces, so "X 3" yields 3. A non-numeric token makes
            // Convert throw, and doubled spaces produce empty tokens.
            int icon = Convert.ToInt32(Regex.Split(rulepieces[0].Trim(), " ")[1]);
            
            // Assign the icon associated with the rule
            Image img;
            try
            {
                img = new Image();
                var uriSource = new Uri("pack://application:,,,/HoldemVision;component/resources/smallicons.png");
                var bmp = new BitmapImage(uriSource);
                // The sprite sheet is sliced into 20x16 cells, with icon n starting at x = n*20.
                // For example, icon 3 crops x 60 to 80. If loading fails, the exception is
                // swallowed and IconImage stays null.
                img.Source = new CroppedBitmap(bmp, new Int32Rect(icon*20, 0, 20, 16));
                NewRuleSet.IconImage = img;
            }
            catch (Exception) { /* cant find the icon */}

            NewRuleSet.Icon = icon;

            // Empty tokens caused by repeated spaces reach the NoCondition state as an unknown
            // statistic and make the parse return null.
            string[] rule = Regex.Split(rulepieces[1].Trim(), " ");
            int cIndex = 0;
            bool bEndRule = false;

            // Start processing the rule pieces
            RuleParseState state = RuleParseState.NoCondition;
            AutoRateCondition NewCondition = null;

            // Inserts a line break before every "AND" or "OR" substring, including the AND inside
            // a Between clause.
            NewRuleSet.DisplayString = rulepieces[1].Replace("AND", "\nAND").Replace("OR", "\nOR");

            // Stops when the tokens run out or when a value token was the last token of the line.
            while (!bEndRule && cIndex < rule.Length)
            {
                string token = rule[cIndex];

                switch(state)
                {
                    case RuleParseState.NoCondition:
                        NewCondition = new AutoRateCondition();
                        switch (token)
                        {
                            case "VP$IP":
                                NewCondition.AutoRateStat = AutoRateStats.VPIP;
                                break;
                            case "PFR":
                                NewCondition.AutoRateStat = AutoRateStats.PFR;
                                break;
                            case "3-Bet":
                                NewCondition.AutoRateStat = AutoRateStats.ThreeBet;
                                break;
                            case "Steal_Att":
                                NewCondition.AutoRateStat = AutoRateStats.StealAtt;
                                break;
                            case "Agg_Factor":
                                NewCondition.AutoRateStat = AutoRateStats.AF;
                                break;
                            case "WTSD":
                                NewCondition.AutoRateStat = AutoRateStats.WTSD;
                                break;
                            case "W$SD":
                                NewCondition.AutoRateStat = AutoRateStats.WatSD;
                                break;
                            case "WWSF":
                                NewCondition.AutoRateStat = AutoRateStats.WWSF;
                                break;
                            default:
                                Common.Instance().Logger.Error(String.Format("Unknown statistic {0} parsing the rule: {1}", token, ruleString));
                                return null;
                        }
                        // Every statistic must be followed by an operator token.
                        state = RuleParseState.ConditionOperator;
                        break;
                    case RuleParseState.ConditionOperator:
                        switch (token)
                        {
                            case ">":
                                NewCondition.Operator = AutoRateOperators.GT;
                                state = RuleParseState.ConditionValue;
                                break;
                            case ">=":
                                NewCondition.Operator = AutoRateOperators.GTorEqual;
                                state = RuleParseState.ConditionValue;
                                break;
                            case "<":
                                NewCondition.Operator = AutoRateOperators.LT;
                                state = RuleParseState.ConditionValue;
                                break;
                            case "<=":
                                NewCondition.Operator = AutoRateOperators.LTorEqual;
                                state = RuleParseState.ConditionValue;
                                break;
                            // Between takes two numbers joined by AND, and MaxValue is used only
                            // for this operator.
                            case "Between":
                                NewCondition.Operator = AutoRateOperators.Between;
                                state = RuleParseState.ConditionMinValue;
                                break;
                            default:
                                Common.Instance().Logger.Error(String.Format("Unknown operator {0} parsing the rule: {1}", token, ruleString));
                                return null;
                        }
                        break;
                    case RuleParseState.ConditionValue:
                        NewCondition.MinValue = Convert.ToDouble(token);
                        state = RuleParseState.SampleOperator;
                        // When the value is the last token, parsing ends there, before any sample
                        // clause.
                        if (cIndex == rule.Length - 1) {
                            bEndRule = true;
                        }
                        break;
                    case RuleParseState.ConditionMinValue:
                        NewCondition.MinValue = Convert.ToDouble(token);
                        state = RuleParseState.ConditionToToken;
                        break;
                    case RuleParseState.ConditionToToken:
                        // This check is case-insensitive, unlike the logical operators further on,
                        // which must be uppercase.
                        if (token.ToUpper() != "AND")
                        {
                            return null;
                        }
                        state = RuleParseState.ConditionMaxValue;
                        break;
                    case RuleParseState.ConditionMaxValue:
                        NewCondition.MaxValue = Convert.ToDouble(token);
                        state = RuleParseState.SampleOperator;
                        // A Between clause that ends the line is committed here, because no sample
                        // tokens follow to reach SampleTail.
                        if (cIndex == rule.Length - 1)
                        {
                            bEndRule = true;
                            NewRuleSet.Conditions.Add(NewCondition);
                        }
                        break;
                    // The token between the value and the sample size is skipped unchecked.
                    case RuleParseState.SampleOperator:
                        state = RuleParseState.SampleSize;
                        break;
                    case RuleParseState.SampleSize:
                        NewCondition.MinSamples = Convert.ToInt32(token);
                        // Conditions.Count is read before the current condition is added at
                        // SampleTail, so the first condition seeds the value and later ones lower
                        // it. For example, samples of 50 and then 100 give 50.
                        NewRuleSet.MinHandCount = NewRuleSet.Conditions.Count == 0 ? NewCondition.MinSamples : Math.Min(NewRuleSet.MinHandCount, NewCondition.MinSamples);
                        state = RuleParseState.SampleTail;
                        break;
                    case RuleParseState.SampleTail:
                        // In the normal path the condition is committed on the token after the
                        // sample size, whatever that token is.
                        NewRuleSet.Conditions.Add(NewCondition);
                        state = RuleParseState.LogicalOperator;
                        break;
                    case RuleParseState.LogicalOperator:
                        switch (token)
                        {
                            case "AND":
                                NewRuleSet.Operators.Add(AutoRateLogicalOperators.AND);
                                break;
                            case "OR":
                                NewRuleSet.Operators.Add(AutoRateLogicalOperators.OR);
                                break;
                            default:
                                Common.Instance().Logger.Error(String.Format("Unknown logical operator {0} parsing the rule: {1}", token, ruleString));
                                return null;
                        }
                        // The NoCondition state creates a new condition again, so the object
                        // created here is replaced before use.
                        NewCondition = new AutoRateCondition();
                        state = RuleParseState.NoCondition;
                        break;
                }

                cIndex++;
            }

            return NewRuleSet;
        }

        /// <summary>
        /// Resets every rule's Count and takes the smallest MinHandCount, starting from 1000. Rules
        /// of 50 and 200 give 50; rules all at 2000 give 1000. Table 0 must have non-null decimal
        /// columns vpip through wwsf and an Int64 hands column, or Field throws.
        /// </summary>
        public void EvaluateRuleSet(DataSet ds)
        {
            int minSamples = 1000;
            foreach (AutoRateRule r in Rules)
            {
                r.Count = 0;
                minSamples = Math.Min(minSamples, r.MinHandCount);
            }

            DataTable dt = ds.Tables[0];
            long total = 0;
            foreach (DataRow row in dt.Rows)
            {
                foreach (AutoRateRule r in Rules)
                {
                    if(r.EvaluateAndCount(row.Field<decimal>("vpip"), row.Field<decimal>("pfr"), row.Field<decimal>("threebet"), row.Field<decimal>("stealatt"), row.Field<decimal>("af"), row.Field<decimal>("wtsd"), row.Field<decimal>("watsd"), row.Field<decimal>("wwsf"), row.Field<Int64>("hands")))
                    {
                        // The break stops at the first match, so each row adds to at most one
                        // rule's Count.
                        break;
                    }
                }

                // Counted whether or not any rule matched, as long as the row has enough hands.
                if (row.Field<Int64>("hands") >= minSamples)
                {
                    total++;
                }
            }
            
            TotalPlayers = total;
            long catCount = 0;
            foreach (AutoRateRule r in Rules)
            {
                catCount += r.Count;
            }

            UncategorizedPlayers = TotalPlayers - catCount;
        }


        /// <summary>
        /// Uses EvaluateAndCount, so each hit also increments the returned rule's Count. Returns
        /// null when no rule matches.
        /// </summary>
        public AutoRateRule GetMatchingRule(decimal vpip, decimal pfr, decimal threebet, decimal steal_att, decimal af, decimal wtsd, decimal wonatshowdown, decimal wwsf, long hands)
        {
            foreach (AutoRateRule r in Rules)
            {
                if (r.EvaluateAndCount(vpip, pfr, threebet, steal_att, af, wtsd, wonatshowdown, wwsf, hands))
                    return r;
            }

            return null;
        }
    }

    /// <summary>
    /// Operator i joins Conditions[i] and Conditions[i+1], so evaluation needs one more condition
    /// than operators.
    /// </summary>
    public class AutoRateRule
    {
        private string _displayString;
        private Image _iconImage;

        public List<AutoRateCondition> Conditions = new List<AutoRateCondition>();
        public List<AutoRateLogicalOperators> Operators = new List<AutoRateLogicalOperators>();

        private int _index;

        /// <summary>
        /// Selects both the sprite cell in ParseRuleSet and the brush returned by Color.
        /// </summary>
        public int Icon;
        
        /// <summary>
        /// The smallest sample size among this rule's conditions, as set by ParseRuleSet.
        /// </summary>
        public int MinHandCount;

        /// <summary>
        /// Incremented by EvaluateAndCount and reset only by EvaluateRuleSet.
        /// </summary>
        public int Count;

        public AutoRateRule()
        {
        }

        /// <summary>
        /// Combines conditions strictly left to right with no precedence. AND returns false
        /// immediately if the running result is false. OR sets the result to true if its condition
        /// holds and otherwise keeps it. So "A AND B OR C" with A false returns false even if C
        /// holds. "A OR B AND C" with A false, B true and C false ends false. An empty Conditions
        /// list throws here.
        /// </summary>
        public bool Evaluate(decimal vpip, decimal pfr, decimal threebet, decimal steal_att, decimal af, decimal wtsd, decimal wonatshowdown, decimal wwsf, long hands)
        {
            bool bEvaluation = Conditions[0].Evaluate(vpip, pfr, threebet, steal_att, af, wtsd, wonatshowdown, wwsf, hands);

            if (Operators.Count == 0)
            {
                return bEvaluation;
            }

            int cIndex = 1;
            foreach (AutoRateLogicalOperators c in Operators)
            {
                if (c == AutoRateLogicalOperators.AND)
                {
                    if (!bEvaluation)
                    {
                        return false;
                    }
                    else
                    {
                        bEvaluation = Conditions[cIndex].Evaluate(vpip, pfr, threebet, steal_att, af, wtsd, wonatshowdown, wwsf, hands);
                    }
                }
                else
                {
                    if (Conditions[cIndex].Evaluate(vpip, pfr, threebet, steal_att, af, wtsd, wonatshowdown, wwsf, hands))
                    {
                        bEvaluation = true;
                    }
                }
                cIndex++;
            }

            return bEvaluation;
        }

        public bool EvaluateAndCount(decimal vpip, decimal pfr, decimal threebet, decimal steal_att, decimal af, decimal wtsd, decimal wonatshowdown, decimal wwsf, long hands)
        {
            if (Evaluate(vpip, pfr, threebet, steal_att, af, wtsd, wonatshowdown, wwsf, hands))
            {
                Count++;
                return true;
            }

            return false;
        }

        public string DisplayString
        {
            get
            {
                return _displayString;
            }
            set
            {
                _displayString = value;
            }
        }

        public Image IconImage
        {
            get
            {
                return _iconImage;
            }
            set
            {
                _iconImage = value;
            }
        }

        /// <summary>
        /// Dereferences the stored image, so this throws when loading the icon failed.
        /// </summary>
        public ImageSource IconImageSource
        {
            get
            {
                return _iconImage.Source;
            }
        }

        public string IconIDString
        {
            get
            {
                return Icon.ToString();
            }
        }

        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        /// <summary>
        /// Icons 1 through 22 map to fixed hex colours. Any other icon gets a random colour from
        /// Visifire, so repeated reads can return different brushes.
        /// </summary>
        public Brush Color
        {
            get
            {
                Color c;
                switch (this.Icon)
                {
                    case 1: c = Common.ColorFromHex("#477BF8"); break;
                    case 2: c = Common.ColorFromHex("#7924FB"); break;
                    case 3: c = Common.ColorFromHex("#00D000"); break;
                    case 4: c = Common.ColorFromHex("#00B9F8"); break;
                    case 5: c = Common.ColorFromHex("#E6E100"); break;
                    case 6: c = Common.ColorFromHex("#FFA400"); break;
                    case 7: c = Common.ColorFromHex("#FF3500"); break;
                    case 8: c = Common.ColorFromHex("#34BF00"); break;
                    case 9: c = Common.ColorFromHex("#B98300"); break;
                    case 10: c = Common.ColorFromHex("#FFB549"); break;
                    case 11: c = Common.ColorFromHex("#FFDE00"); break;
                    case 12: c = Common.ColorFromHex("#B4B6Ba"); break;
                    case 13: c = Common.ColorFromHex("#976447"); break;
                    case 14: c = Common.ColorFromHex("#C7B57A"); break;
                    case 15: c = Common.ColorFromHex("#E60C00"); break;
                    case 16: c = Common.ColorFromHex("#DE996B"); break;
                    case 17: c = Common.ColorFromHex("#5EB1D4"); break;
                    case 18: c = Common.ColorFromHex("#7B8EFF"); break;
                    case 19: c = Common.ColorFromHex("#FFC700"); break;
                    case 20: c = Common.ColorFromHex("#F4AeAF"); break;
                    case 21: c = Common.ColorFromHex("#FF4700"); break;
                    case 22: c = Common.ColorFromHex("#00A1C9"); break;

                    default: return Visifire.Commons.Graphics.GetRandomColor();
                }
                return new SolidColorBrush(c);
            }
        }
    }

    /// <summary>
    /// One comparison of a single statistic against thresholds, together with a minimum hand count.
    /// </summary>
    public class AutoRateCondition
    {
        public AutoRateStats AutoRateStat;
        public AutoRateOperators Operator;
        public double MinValue;
        public double MaxValue;
        public int MinSamples;

        /// <summary>
        /// Decimal statistics are converted to double before comparing. Every operator also
        /// requires hands &gt;= MinSamples, which stays 0 when the rule text has no sample clause.
        /// Between is inclusive at both ends: with 20 and 30, a value of 30 passes and 30.5 fails.
        /// </summary>
        public bool Evaluate(decimal vpip, decimal pfr, decimal threebet, decimal steal_att, decimal af, decimal wtsd, decimal wonatshowdown, decimal wwsf, long hands)
        {
            // Stays 0 if the statistic is not one of the listed cases.
            double v = 0;
            switch(AutoRateStat)
            {
                case AutoRateStats.VPIP:
                    v = (double)vpip;
                    break;
                case AutoRateStats.PFR:
                    v = (double)pfr;
                    break;
                case AutoRateStats.ThreeBet:
                    v = (double)threebet;
                    break;
                case AutoRateStats.StealAtt:
                    v = (double)steal_att;
                    break;
                case AutoRateStats.AF:
                    v = (double)af;
                    break;
                case AutoRateStats.WTSD:
                    v = (double)wtsd;
                    break;
                case AutoRateStats.WatSD:
                    v = (double)wonatshowdown;
                    break;
                case AutoRateStats.WWSF:
                    v = (double)wwsf;
                    break;
            }

            switch (Operator)
            {
                case AutoRateOperators.GT:
                    if (v > MinValue && hands >= MinSamples)
                    {
                        return true;
                    }
                    break;
                case AutoRateOperators.GTorEqual:
                    if (v >= MinValue && hands >= MinSamples)
                    {
                        return true;
                    }
                    break;
                case AutoRateOperators.LT:
                    if (v < MinValue && hands >= MinSamples)
                    {
                        return true;
                    }
                    break;
                case AutoRateOperators.LTorEqual:
                    if (v <= MinValue && hands >= MinSamples)
                    {
                        return true;
                    }
                    break;
                case AutoRateOperators.Between:
                    if (v >= MinValue && v <= MaxValue && hands >= MinSamples)
                    {
                        return true;
                    }
                    break;
            }

            return false;
        }
    }
}
