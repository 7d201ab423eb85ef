/*
 * Public list of visibility conditions: always, never, on hover, or depending on owner state.
 */
using System.Xml.Serialization;

namespace Alnonix.Controls {
  public enum VisibleAppearanceEnum {
    Always,
    HoverCell,
    HoverPart,
    OwnerSelected,
    OwnerHot,
    Never,
    OwnerSelectedOrHide
  }
}
