/*
 * Vertical alignment plus a Default of -1; the other members reuse VAlignmentEnum's numbers, so
 * casts between the two enums keep their meaning.
 */
namespace Alnonix.Controls
{
  public enum VAlignmentOptionalEnum {
    Default = -1,
    Top = VAlignmentEnum.Top,
    Center = VAlignmentEnum.Center,
    Bottom = VAlignmentEnum.Bottom
  }
}
