/*
 * Represents one poker action as a type flag, an index and a chip amount. It converts that action
 * between enum values, fixed English names, localized names from PlayerActions.Instance and XML
 * elements. Constructors and the XML reader send type names through TypeFromString, and ToElement
 * and ToString write them back out. Numeric comparisons against Fold and Check decide when an
 * amount is kept or shown. Dump and DumpToLog print the same one-line summary, to a writer or to
 * the log4net debug level.
 */
using System;
using System.Xml;
using System.IO;

namespace SitNGoWizard
{
    public class Action
    {
        private static readonly log4net.ILog log =
             log4net.LogManager.GetLogger(typeof(Action));

        /// <summary>
        /// Each single action has its own bit, so the values also order the actions by number. The
        /// constructors and ToString compare types with &lt; and rely on this order, so renumbering
        /// or reordering members changes which actions keep or show an amount.
        /// </summary>
        [Flags]
        public enum ActionType
        {
            None = 0,
            Fold = 1,
            Check = 2,
            Call = 4,
            Bet = 8,
            Raise = 16,
            RaiseTo = 32,
            Reraise = 64,
            Push = 128,
            // A limp is a check or a call: the bits of both.
            Limp = Check | Call
        };

        private int m_index;
        private ActionType m_type;
        private int m_amount;

        public Action(ActionType type)
        {
            Type = type;
            Index = 0;
            Amount = 0;
        }

        /// <summary>
        /// Copies all three values as they are, including an Amount that the amount-taking
        /// constructors would have dropped for Fold or None.
        /// </summary>
        public Action(Action src)
        {
            Type = src.Type;
            Index = src.Index;
            Amount = src.Amount;
        }

        public Action(ActionType type, int index)
            : this(type)
        {
            Index = index;
            Amount = 0;
        }

        public Action(ActionType type, int index, int amount)
            : this(type, index)
        {
            // Amount is kept only for types numerically above Fold. new Action(ActionType.Fold, 2,
            // 50) leaves Amount at 0, while new Action(ActionType.Call, 2, 50) stores 50.
            if (ActionType.Fold < type)
            {
                Amount = amount;
            }
        }

        /// <summary>
        /// An unrecognized name gives ActionType.None rather than an error.
        /// </summary>
        public Action(string type, int index)
        {
            TypeString = type;
            Index = index;
            Amount = 0;
        }

        public Action(string type, int index, int amount)
        {
            // Type must be set before the check below, because the check reads Type back. An
            // unknown name yields None, so the amount is dropped and Amount keeps its default of
            // 0.
            TypeString = type;
            Index = index;
            if (ActionType.Fold < Type)
            {
                Amount = amount;
            }
        }

        public Action(XmlElement elem)
            : this(ActionType.None)
        {
            // Because construction starts from None with Index and Amount at 0, any missing
            // attribute keeps that default. Index and amount attributes that are present go
            // through int.Parse, which throws on text that is not an integer.
            if (elem.HasAttribute(Attr.type.ToString()))
            {
                TypeString = elem.GetAttribute(Attr.type.ToString());
            }

            if (elem.HasAttribute(Attr.index.ToString()))
            {
                Index = int.Parse(elem.GetAttribute(Attr.index.ToString()));
            }
        
            if (elem.HasAttribute(Attr.amount.ToString()))
            {
                Amount = int.Parse(elem.GetAttribute(Attr.amount.ToString()));
            }
        }

        public ActionType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public int Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public int Amount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        public string TypeString
        {
            // Reading gives "None" for any value that has no case of its own in GetTypeString,
            // such as Limp.
            get { return GetTypeString(Type); }
            set { Type = TypeFromString(value); }
        }

        public string LocalizedTypeString
        {
            get { return GetLocalizedString(Type); }
            set { Type = TypeFromLocalizedString(value); }
        }

        public XmlElement ToElement(XmlDocument doc)
        {
            XmlElement elem = doc.CreateElement(Elem.Action.ToString());
            // Writes the enum name, which TypeFromString reads back case-insensitively, and the
            // index, which the element constructor reads back.
            elem.SetAttribute(Attr.type.ToString(), Type.ToString());
            elem.SetAttribute(Attr.index.ToString(), Index.ToString());

            // Amounts of zero or less are left out. The element constructor then leaves Amount at
            // 0, so a zero amount still reads back unchanged.
            if (0 < Amount)
            {
                elem.SetAttribute(Attr.amount.ToString(), Amount.ToString());
            }

            return elem;
        }

        public override string ToString()
        {
            string typeStr = TypeString;
            // Only types above Check with a positive amount show the amount. Raise with Amount 200
            // prints "Raise 200", while Call with Amount 0 prints just "Call".
            if (ActionType.Check < Type && 0 < Amount)
            {
                return String.Format("{0} {1}", typeStr, Amount);
            }
            else
            {
                return typeStr;
            }
        }

        public static ActionType TypeFromString(string typeString)
        {
            // Matches case-insensitively against fixed English names, so "RAISETO" gives RaiseTo.
            // A null or unknown string matches nothing and falls through to None.
            if (0 == string.Compare("fold", typeString, true))
            {
                return ActionType.Fold;
            }
            else if (0 == string.Compare("check", typeString, true))
            {
                return ActionType.Check;
            }
            else if (0 == string.Compare("call", typeString, true))
            {
                return ActionType.Call;
            }
            else if (0 == string.Compare("bet", typeString, true))
            {
                return ActionType.Bet;
            }
            else if (0 == string.Compare("raise", typeString, true))
            {
                return ActionType.Raise;
            }
            else if (0 == string.Compare("raiseto", typeString, true))
            {
                return ActionType.RaiseTo;
            }
            else if (0 == string.Compare("reraise", typeString, true))
            {
                return ActionType.Reraise;
            }
            else if (0 == string.Compare("push", typeString, true))
            {
                return ActionType.Push;
            }
            return ActionType.None;
        }

        public static string GetTypeString(ActionType type)
        {
            string typeStr = "None";
            // Only exact single values have a case. None, Limp and any other combination of bits
            // keep the "None" default.
            switch (type)
            {
                case ActionType.Fold:
                    typeStr = "Fold";
                    break;
                case ActionType.Check:
                    typeStr = "Check";
                    break;
                case ActionType.Call:
                    typeStr = "Call";
                    break;
                case ActionType.Bet:
                    typeStr = "Bet";
                    break;
                case ActionType.Raise:
                    typeStr = "Raise";
                    break;
                case ActionType.RaiseTo:
                    typeStr = "RaiseTo";
                    break;
                case ActionType.Reraise:
                    typeStr = "Reraise";
                    break;
                case ActionType.Push:
                    typeStr = "Push";
                    break;
            }
            return typeStr;
        }

        public static ActionType TypeFromLocalizedString(string typeString)
        {
            // Compares against the names from PlayerActions.Instance in this fixed order, ignoring
            // case, and the first match wins. If nothing matches, the result is None.
            if (0 == string.Compare(PlayerActions.Instance.Fold, typeString, true))
            {
                return ActionType.Fold;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Check, typeString, true))
            {
                return ActionType.Check;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Call, typeString, true))
            {
                return ActionType.Call;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Bet, typeString, true))
            {
                return ActionType.Bet;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Raise, typeString, true))
            {
                return ActionType.Raise;
            }
            else if (0 == string.Compare(PlayerActions.Instance.RaiseTo, typeString, true))
            {
                return ActionType.RaiseTo;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Reraise, typeString, true))
            {
                return ActionType.Reraise;
            }
            else if (0 == string.Compare(PlayerActions.Instance.Push, typeString, true))
            {
                return ActionType.Push;
            }
            return ActionType.None;
        }

        /// <summary>
        /// Like GetTypeString, this keeps Raise and RaiseTo apart, so the localized form
        /// round-trips through TypeFromLocalizedString.
        /// </summary>
        public static string GetLocalizedString(ActionType type)
        {
            // The PlayerActions None text is the fallback for Limp and for any other value without
            // a case below.
            string typeStr = PlayerActions.Instance.None;
            switch (type)
            {
                case ActionType.Fold:
                    typeStr = PlayerActions.Instance.Fold;
                    break;
                case ActionType.Check:
                    typeStr = PlayerActions.Instance.Check;
                    break;
                case ActionType.Call:
                    typeStr = PlayerActions.Instance.Call;
                    break;
                case ActionType.Bet:
                    typeStr = PlayerActions.Instance.Bet;
                    break;
                case ActionType.Raise:
                    typeStr = PlayerActions.Instance.Raise;
                    break;
                case ActionType.RaiseTo:
                    typeStr = PlayerActions.Instance.RaiseTo;
                    break;
                case ActionType.Reraise:
                    typeStr = PlayerActions.Instance.Reraise;
                    break;
                case ActionType.Push:
                    typeStr = PlayerActions.Instance.Push;
                    break;
            }
            return typeStr;
        }

        public void Dump(TextWriter writer, string prefix)
        {
            // Uses the same format as DumpToLog. The prefix is written first so callers can pass
            // indentation, for example "  Action 3: Raise 200".
            writer.WriteLine("{0}Action {1}: {2}", prefix, Index, ToString());
        }

        public void DumpToLog(string prefix)
        {
            log.DebugFormat("{0}Action {1}: {2}", prefix, Index, ToString());

        }
    }
}
