using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using SitNGoWizard.Localization;
using SitNGoWizard.OpponentModel;

namespace SitNGoWizard
{
    /// <summary>Base of the AppOptions drop-down lists: a fixed list of strings, nothing else allowed.</summary>
    public abstract class OptionListConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return true; }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(new ArrayList(Values(context)));
        }

        protected abstract ICollection Values(ITypeDescriptorContext context);
    }

    /// <summary>The hand filter labels that AppOptions.HandFilter accepts.</summary>
    public class HandFilterConverter : OptionListConverter
    {
        protected override ICollection Values(ITypeDescriptorContext context)
        {
            CommonStrings s = CommonStrings.Instance;
            return new[] { s.ShowAllGamesLabel, s.ShowQualifiedGamesLabel, s.ShowWarningsLabel, s.ShowErrorsLabel };
        }
    }

    /// <summary>The equity models by description (Auto, ICM, Chip).</summary>
    public class EquityModeConverter : OptionListConverter
    {
        protected override ICollection Values(ITypeDescriptorContext context)
        {
            List<string> names = new List<string>();
            foreach (Options.EquityModelEnum mode in Enum.GetValues(typeof(Options.EquityModelEnum)))
                names.Add(Options.GetEnumDescription(mode));
            return names;
        }
    }

    /// <summary>The interface languages by display name.</summary>
    public class LanguageConverter : OptionListConverter
    {
        protected override ICollection Values(ITypeDescriptorContext context) { return LanguageUtil.Languages; }
    }

    /// <summary>The opponent models the shared manager knows, standard and custom.</summary>
    public class OpponentModelConverter : OptionListConverter
    {
        protected override ICollection Values(ITypeDescriptorContext context) { return OpponentModelManager.Instance.OpponentModelNames; }
    }

    /// <summary>
    /// A site's tournament structures for the AppOptions property "&lt;Site&gt;DefaultTournamentStructure"
    /// (the site found by the property name), shown as their names; as QuizTournamentStructureConverter.
    /// </summary>
    public class TournamentStructureConverter : OptionListConverter
    {
        protected override ICollection Values(ITypeDescriptorContext context)
        {
            IPokerSiteManager manager = QuizOptions.s_pokerSiteManager ?? new PokerSiteManager((Options)context.Instance);
            string prefix = null == context || null == context.PropertyDescriptor ? string.Empty
                : context.PropertyDescriptor.Name.Replace("DefaultTournamentStructure", string.Empty).ToLower();
            List<string> names = new List<string>();
            foreach (string siteID in manager.PokerSiteIDs)
            {
                string id = siteID.ToLower();
                if (!id.StartsWith(prefix) && !prefix.StartsWith(id)) continue;
                foreach (TournamentStructure structure in manager.GetTournamentStructures(siteID))
                    if (!names.Contains(structure.ToString())) names.Add(structure.ToString());
            }
            return names;
        }
    }
}
