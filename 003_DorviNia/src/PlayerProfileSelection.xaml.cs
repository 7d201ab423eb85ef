/*
 * Turns a player-profile form into a condition string over summed hand statistics. Each bound
 * (minimum and maximum VPIP, PFR and AF) is read live from its textbox, and text that won't parse
 * reads as -1. IsSet and GetQueryClause apply the same rule for which bounds count, so they agree
 * on whether any clause exists. The title and profile name are kept in fields and pushed into
 * their controls when those are present.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BelteLin;
using System.Globalization;
using System.Collections.Generic;

namespace DorviNia
{
    public partial class PlayerProfileSelection : UserControl
    {
        string _Title;
        string _ProfileName;

        public PlayerProfileSelection()
        {
            InitializeComponent();
        }

        public string Title
        {
            get { return _Title; }
            set { _Title = value; if (TitleText != null) { TitleText.Text = _Title; } }
        }

        public string ProfileName
        {
            // Each read copies the textbox text into the field, so typed text replaces the last
            // assigned name; the stored field is returned unchanged only while the textbox is
            // null.
            get { if (ProfileNameTextbox != null) { _ProfileName = ProfileNameTextbox.Text; } return _ProfileName; }
            set { _ProfileName = value; if (ProfileNameTextbox != null) { ProfileNameTextbox.Text = _ProfileName; } }
        }

        public Brush LegendBrush
        {
            set { LegendRectangle.Fill = value; }
        }

        public int MinVPIP
        {
            // Empty, non-numeric or out-of-range text makes Convert.ToInt32 throw, and the -1
            // returned then counts as no bound in IsSet and GetQueryClause.
            get { try { return Convert.ToInt32(MinVPIPTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MinVPIPTextBox != null) { MinVPIPTextBox.Text = value.ToString(); } }
        }

        public int MaxVPIP
        {
            get { try { return Convert.ToInt32(MaxVPIPTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MaxVPIPTextBox != null) { MaxVPIPTextBox.Text = value.ToString(); } }
        }

        public int MinPFR
        {
            get { try { return Convert.ToInt32(MinPFRTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MinPFRTextBox != null) { MinPFRTextBox.Text = value.ToString(); } }
        }

        public int MaxPFR
        {
            get { try { return Convert.ToInt32(MaxPFRTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MaxPFRTextBox != null) { MaxPFRTextBox.Text = value.ToString(); } }
        }

        public int MinAF
        {
            get { try { return Convert.ToInt32(MinAFTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MinAFTextBox != null) { MinAFTextBox.Text = value.ToString(); } }
        }

        public int MaxAF
        {
            get { try { return Convert.ToInt32(MaxAFTextBox.Text); } catch (Exception e) { return -1; } }
            set { if (MaxAFTextBox != null) { MaxAFTextBox.Text = value.ToString(); } }
        }

        public bool IsExpanded
        {
            get { return LayoutRoot.IsExpanded; }
            set { LayoutRoot.IsExpanded = value; }
        }

        public bool IsSet()
        {
            // A minimum counts only above 0 and a maximum only from 0 to 99, so 0 and 100 act as
            // open ends; for example MinVPIP 0 with MaxVPIP 100 returns false.
            if ((MinVPIP > 0) || (MaxVPIP >= 0 && MaxVPIP < 100) || (MinPFR > 0) || (MaxPFR >= 0 && MaxPFR < 100) || (MinAF > 0) || (MaxAF >= 0 && MaxAF < 100))
                return true;
            return false;
        }

        public string GetQueryClause()
        {
            string queryClause = string.Empty;
            List<string> queryClauseList = new List<string>();
            // Formatting with a fixed en-US culture keeps the numbers in the clause independent of
            // the thread's culture.
            IFormatProvider culture = new CultureInfo("en-US");

            if (MinVPIP > 0)
            {
                // The stored counts become a percentage here; with MinVPIP 20 this adds
                // "100*sum(vpiphands)/sum(totalhands) >= 20".
                queryClauseList.Add("100*sum(vpiphands)/sum(totalhands) >= " + MinVPIP.ToString(culture));
            }

            if (MaxVPIP >= 0 && MaxVPIP < 100)
            {
                queryClauseList.Add("100*sum(vpiphands)/sum(totalhands) <= " + MaxVPIP.ToString(culture));
            }

            if (MinPFR > 0)
            {
                queryClauseList.Add("100*sum(pfrhands)/sum(totalhands) >= " + MinPFR.ToString(culture));
            }

            if (MaxPFR >= 0 && MaxPFR < 100)
            {
                queryClauseList.Add("100*sum(pfrhands)/sum(totalhands) <= " + MaxPFR.ToString(culture));
            }

            if (MinAF > 0)
            {
                // Adding 0.01 to the calls avoids division by zero; for example, 5 bets and 0
                // calls give about 500.
                queryClauseList.Add("sum(totalbets)/(sum(totalcalls) + 0.01) >= " + MinAF.ToString(culture));
            }

            if (MaxAF >= 0 && MaxAF < 100)
            {
                queryClauseList.Add("sum(totalbets)/(sum(totalcalls) + 0.01) <= " + MaxAF.ToString(culture));
            }

            // An empty result tells callers there is no condition to add.
            if (queryClauseList.Count == 0)
            {
                return "";
            }

            // " and " is inserted only between entries; MinVPIP 20 with MaxPFR 10 gives
            // "100*sum(vpiphands)/sum(totalhands) >= 20 and 100*sum(pfrhands)/sum(totalhands) <=
            // 10".
            foreach (string s in queryClauseList)
            {
                if (queryClause.Length > 0)
                {
                    queryClause += " and ";
                }

                queryClause += s;
            }
            return queryClause;
        }
    }
}
