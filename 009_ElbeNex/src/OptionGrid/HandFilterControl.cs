/*
 * Converts per-category totals into short action labels for a hand filter, and keeps the coverage
 * nodes attached to its option panels in step. BuildResultMessages asks CalculateCategoryTotal for
 * eleven categories, once with its last flag true and once with it false. It then turns negative
 * results into labels chosen by whichever radio buttons are checked, using one rule set for the
 * first pass and another for the second. GetRatio and GetCount scan the entries collection for a
 * node matching a field kind and a name. ResetEntries clears the CoverageNode stored in the Tag of
 * each PanelEx on optionPanel and then recolors the panels. SetBorderHighlight thickens a panel's
 * border only when that panel carries a Tag.
 */
using DevComponents.DotNetBar;
using LookupTables;
using Reporting;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace OptionGrid
{
    internal partial class HandFilterControl : UserControl
    {
        /// <summary>
        /// Returns labels in category order, at most one per category, so the list can hold
        /// repeats. It is empty when no relevant total is below zero or when no matching radio
        /// button is checked. With secondPass false only the primary totals matter. With it true, a
        /// label is added when at least one of a category's two totals is negative. Zero counts as
        /// non-negative, and a NaN total fails every comparison, so it never triggers a label on
        /// its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> BuildResultMessages(bool secondPass)
        {
            List<string> list;
            list = new List<string>();

            // Slot n of both sets refers to the same category, because the call that fills it sets
            // only the nth of the first eleven flags.
            double primary1;
            double primary2;
            double primary3;
            double primary4;
            double primary5;
            double primary6;
            double primary7;
            double primary8;
            double primary9;
            double primary10;
            double primary11;
            double secondary1;
            double secondary2;
            double secondary3;
            double secondary4;
            double secondary5;
            double secondary6;
            double secondary7;
            double secondary8;
            double secondary9;
            double secondary10;
            double secondary11;

            // Primary totals pass true as the last argument, and secondPass is forwarded as is, so
            // CalculateCategoryTotal sees the same pass as this method.
            primary1 = CalculateCategoryTotal(true, false, false, false, false, false, false, false, false, false, false, secondPass, true);
            primary2 = CalculateCategoryTotal(false, true, false, false, false, false, false, false, false, false, false, secondPass, true);
            primary3 = CalculateCategoryTotal(false, false, true, false, false, false, false, false, false, false, false, secondPass, true);
            primary4 = CalculateCategoryTotal(false, false, false, true, false, false, false, false, false, false, false, secondPass, true);
            primary5 = CalculateCategoryTotal(false, false, false, false, true, false, false, false, false, false, false, secondPass, true);
            primary6 = CalculateCategoryTotal(false, false, false, false, false, true, false, false, false, false, false, secondPass, true);
            primary7 = CalculateCategoryTotal(false, false, false, false, false, false, true, false, false, false, false, secondPass, true);
            primary8 = CalculateCategoryTotal(false, false, false, false, false, false, false, true, false, false, false, secondPass, true);
            primary9 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, true, false, false, secondPass, true);
            primary10 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, false, true, false, secondPass, true);
            primary11 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, false, false, true, secondPass, true);
            // Secondary totals repeat the same eleven one-hot flag sets with false as the last
            // argument. All twenty-two calls run before any branch, whichever pass is requested,
            // but the secondary values are compared only in the second-pass branch.
            secondary1 = CalculateCategoryTotal(true, false, false, false, false, false, false, false, false, false, false, secondPass, false);
            secondary2 = CalculateCategoryTotal(false, true, false, false, false, false, false, false, false, false, false, secondPass, false);
            secondary3 = CalculateCategoryTotal(false, false, true, false, false, false, false, false, false, false, false, secondPass, false);
            secondary4 = CalculateCategoryTotal(false, false, false, true, false, false, false, false, false, false, false, secondPass, false);
            secondary5 = CalculateCategoryTotal(false, false, false, false, true, false, false, false, false, false, false, secondPass, false);
            secondary6 = CalculateCategoryTotal(false, false, false, false, false, true, false, false, false, false, false, secondPass, false);
            secondary7 = CalculateCategoryTotal(false, false, false, false, false, false, true, false, false, false, false, secondPass, false);
            secondary8 = CalculateCategoryTotal(false, false, false, false, false, false, false, true, false, false, false, secondPass, false);
            secondary9 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, true, false, false, secondPass, false);
            secondary10 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, false, true, false, secondPass, false);
            secondary11 = CalculateCategoryTotal(false, false, false, false, false, false, false, false, false, false, true, secondPass, false);

            // First pass: each category is tested on its primary total alone. The label comes from
            // the first checked radio button in the fixed order first, second, third, four,
            // fifth-alt, fifth, and with none of those checked the category adds nothing.
            if (!secondPass)
            {
                // Category 1 uses the common mapping: Post, Call, Raise, X, Half, Pot. For
                // example, primary1 = -0.4 with radioThirdFilter checked adds Raise, while
                // primary1 = 0.0 adds nothing because the test is strictly below zero.
                if (primary1 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        // radioFifthFilterAlt is tested before radioFifthFilter, so if both were
                        // checked Half would be added rather than Pot.
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Category 2 differs from category 1 only for the second and third radio buttons,
                // which both yield Fold instead of Call and Raise. Categories 5, 8 and 9 use this
                // same Fold mapping.
                if (primary2 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Categories 3 and 4 use the common mapping, so with radioSecondFilter checked and
                // both totals negative the list gains two Call entries.
                if (primary3 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                if (primary4 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Fold mapping as in category 2: radioSecondFilter or radioThirdFilter give Fold
                // here.
                if (primary5 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Categories 6 and 7 return to the common mapping.
                if (primary6 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                if (primary7 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Categories 8 and 9 both use the Fold mapping. With radioThirdFilter checked,
                // primary8 = -1.0 and primary9 = -2.0, the list gains Fold twice.
                if (primary8 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                if (primary9 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Fold");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                // Categories 10 and 11 end the first pass with the common mapping. Labels appear
                // in the list in the order the categories are tested here.
                if (primary10 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
                if (primary11 < 0.0)
                {
                    if (radioFirstFilter.Checked)
                    {
                        list.Add("Post");
                    }
                    else if (radioSecondFilter.Checked)
                    {
                        list.Add("Call");
                    }
                    else if (radioThirdFilter.Checked)
                    {
                        list.Add("Raise");
                    }
                    else if (radioFour.Checked)
                    {
                        list.Add("X");
                    }
                    else if (radioFifthFilterAlt.Checked)
                    {
                        list.Add("Half");
                    }
                    else if (radioFifthFilter.Checked)
                    {
                        list.Add("Pot");
                    }
                }
            }
            else
            {
                // Second pass: for each category radioModeFirst is checked before radioModeSecond,
                // so it wins if both are set, and with neither set nothing is added. Within a mode
                // the three tests cover every case where at least one total is negative. When both
                // totals are zero or above, the category adds nothing.
                if (radioModeFirst.Checked)
                {
                    // Under radioModeFirst, category 1 adds Fold whichever of its two totals is
                    // negative.
                    if (primary1 >= 0.0 && secondary1 < 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary1 < 0.0 && secondary1 >= 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary1 < 0.0 && secondary1 < 0.0)
                    {
                        list.Add("Fold");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    // Under radioModeSecond, category 1 adds X in all three negative cases.
                    if (primary1 >= 0.0 && secondary1 < 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary1 < 0.0 && secondary1 >= 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary1 < 0.0 && secondary1 < 0.0)
                    {
                        list.Add("X");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    // Here the outcome depends on which total is negative. A negative secondary
                    // with a non-negative primary gives Call, while any negative primary gives
                    // Raise. For example, primary2 = 0.2 with secondary2 = -0.1 adds Call, and
                    // primary2 = -0.2 with secondary2 = 0.5 adds Raise.
                    if (primary2 >= 0.0 && secondary2 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary2 < 0.0 && secondary2 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary2 < 0.0 && secondary2 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    // radioModeSecond maps category 2 to Half, category 3 to Pot and category 4 to
                    // Call, each regardless of which total is negative.
                    if (primary2 >= 0.0 && secondary2 < 0.0)
                    {
                        list.Add("Half");
                    }
                    else if (primary2 < 0.0 && secondary2 >= 0.0)
                    {
                        list.Add("Half");
                    }
                    else if (primary2 < 0.0 && secondary2 < 0.0)
                    {
                        list.Add("Half");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    // Categories 3, 4, 6, 7 and 8 repeat the Call/Raise split of category 2 under
                    // radioModeFirst.
                    if (primary3 >= 0.0 && secondary3 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary3 < 0.0 && secondary3 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary3 < 0.0 && secondary3 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary3 >= 0.0 && secondary3 < 0.0)
                    {
                        list.Add("Pot");
                    }
                    else if (primary3 < 0.0 && secondary3 >= 0.0)
                    {
                        list.Add("Pot");
                    }
                    else if (primary3 < 0.0 && secondary3 < 0.0)
                    {
                        list.Add("Pot");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    if (primary4 >= 0.0 && secondary4 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary4 < 0.0 && secondary4 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary4 < 0.0 && secondary4 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary4 >= 0.0 && secondary4 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary4 < 0.0 && secondary4 >= 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary4 < 0.0 && secondary4 < 0.0)
                    {
                        list.Add("Call");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    // Category 5 behaves like category 1: Fold under radioModeFirst and X under
                    // radioModeSecond.
                    if (primary5 >= 0.0 && secondary5 < 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary5 < 0.0 && secondary5 >= 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary5 < 0.0 && secondary5 < 0.0)
                    {
                        list.Add("Fold");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary5 >= 0.0 && secondary5 < 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary5 < 0.0 && secondary5 >= 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary5 < 0.0 && secondary5 < 0.0)
                    {
                        list.Add("X");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    if (primary6 >= 0.0 && secondary6 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary6 < 0.0 && secondary6 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary6 < 0.0 && secondary6 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    // The radioModeSecond labels cycle X, Half, Pot, Call over categories 1 to 4
                    // and again over categories 5 to 8.
                    if (primary6 >= 0.0 && secondary6 < 0.0)
                    {
                        list.Add("Half");
                    }
                    else if (primary6 < 0.0 && secondary6 >= 0.0)
                    {
                        list.Add("Half");
                    }
                    else if (primary6 < 0.0 && secondary6 < 0.0)
                    {
                        list.Add("Half");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    if (primary7 >= 0.0 && secondary7 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary7 < 0.0 && secondary7 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary7 < 0.0 && secondary7 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary7 >= 0.0 && secondary7 < 0.0)
                    {
                        list.Add("Pot");
                    }
                    else if (primary7 < 0.0 && secondary7 >= 0.0)
                    {
                        list.Add("Pot");
                    }
                    else if (primary7 < 0.0 && secondary7 < 0.0)
                    {
                        list.Add("Pot");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    if (primary8 >= 0.0 && secondary8 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary8 < 0.0 && secondary8 >= 0.0)
                    {
                        list.Add("Raise");
                    }
                    else if (primary8 < 0.0 && secondary8 < 0.0)
                    {
                        list.Add("Raise");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary8 >= 0.0 && secondary8 < 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary8 < 0.0 && secondary8 >= 0.0)
                    {
                        list.Add("Call");
                    }
                    else if (primary8 < 0.0 && secondary8 < 0.0)
                    {
                        list.Add("Call");
                    }
                }
                // Categories 10 and 11 follow category 1: Fold under radioModeFirst and X under
                // radioModeSecond.
                if (radioModeFirst.Checked)
                {
                    if (primary10 >= 0.0 && secondary10 < 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary10 < 0.0 && secondary10 >= 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary10 < 0.0 && secondary10 < 0.0)
                    {
                        list.Add("Fold");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary10 >= 0.0 && secondary10 < 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary10 < 0.0 && secondary10 >= 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary10 < 0.0 && secondary10 < 0.0)
                    {
                        list.Add("X");
                    }
                }
                if (radioModeFirst.Checked)
                {
                    if (primary11 >= 0.0 && secondary11 < 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary11 < 0.0 && secondary11 >= 0.0)
                    {
                        list.Add("Fold");
                    }
                    else if (primary11 < 0.0 && secondary11 < 0.0)
                    {
                        list.Add("Fold");
                    }
                }
                else if (radioModeSecond.Checked)
                {
                    if (primary11 >= 0.0 && secondary11 < 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary11 < 0.0 && secondary11 >= 0.0)
                    {
                        list.Add("X");
                    }
                    else if (primary11 < 0.0 && secondary11 < 0.0)
                    {
                        list.Add("X");
                    }
                }
            }
            // A new list is built on every call and nothing here keeps a reference to it, so the
            // caller owns the result.
            return list;
        }

        /// <summary>
        /// Scans entries in order and returns the Ratio of the first node whose Kind and Name both
        /// match, so with duplicate nodes the earlier one wins.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetRatio(HandResult.HandField kind, string name)
        {
            foreach (CoverageNode node in entries)
            {
                // Kind is compared first and && short-circuits, so Name is read only for nodes of
                // the requested kind.
                if (node.Kind == kind && node.Name.Equals(name))
                {
                    return node.Ratio;
                }
            }
            // No match yields 0.0, which a caller cannot tell apart from a node whose Ratio is
            // genuinely zero.
            return 0.0;
        }

        /// <summary>
        /// Same lookup as GetRatio, but it returns the node's Total. The first matching node wins,
        /// and a missing node gives 0, so a count of 0 can mean either an empty node or no node at
        /// all.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetCount(HandResult.HandField kind, string name)
        {
            foreach (CoverageNode node in entries)
            {
                if (node.Kind == kind && node.Name.Equals(name))
                {
                    return node.Total;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns every tagged option panel to an empty state, then recolors and lets the window
        /// repaint. Only direct children of optionPanel that are PanelEx are visited, so other
        /// controls and panels nested deeper are left untouched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetEntries()
        {
            foreach (Control control in optionPanel.Controls)
            {
                if (control is PanelEx controlEx)
                {
                    // Untagged panels carry no CoverageNode, so their caption, color and border
                    // are left as they are.
                    if (controlEx.Tag == null)
                    {
                        continue;
                    }
                    // Everything from the first line break on is dropped, leaving only the first
                    // line of the caption. For example, "Label" + NewLine + "42" becomes "Label",
                    // and a caption without a line break is kept whole.
                    int num = controlEx.Text.IndexOf(Environment.NewLine);
                    if (num != -1)
                    {
                        controlEx.Text = controlEx.Text.Substring(0, num);
                    }
                    // The Tag must be a CoverageNode. Any other non-null Tag makes this cast throw
                    // InvalidCastException, which stops the reset partway through the panels.
                    CoverageNode node = (CoverageNode)controlEx.Tag;
                    // Ratio, Average, Covered and Total are all zeroed, so this node reads as
                    // empty until it is filled again.
                    node.Ratio = 0.0;
                    node.Average = 0.0;
                    // After the reset, Entries is a non-null empty list, whereas Children is left
                    // null and the node is collapsed.
                    node.Entries = new List<HandResult>();
                    node.Children = null;
                    node.SetExpanded(false);
                    controlEx.Style.ForeColor.Color = Color.Black;
                    node.Covered = 0.0;
                    node.Total = 0;
                }
            }
            // Coloring runs only after every panel has been reset, so it sees the zeroed nodes
            // rather than a mix of old and new state.
            ColorPanelsByResult();
            // Processing pending window messages lets the cleared panels repaint before this
            // method returns. It can also run other queued input handlers at this point.
            Application.DoEvents();
        }

        /// <summary>
        /// Sets border width 2 when highlight is true and width 1 otherwise. An untagged panel is
        /// forced to width 1, so only panels carrying a node can appear highlighted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetBorderHighlight(PanelEx panel, bool highlight)
        {
            if (((Control)panel).Tag == null)
            {
                highlight = false;
            }
            panel.Style.BorderWidth = highlight ? 2 : 1;
        }
    }
}
