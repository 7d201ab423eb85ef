/*
 * Public vertical alignment choice: top, center or bottom, numbered 0 to 2.
 */
namespace Alnonix.Controls
{
  public enum VAlignmentEnum {
    Top,
    Center,
    Bottom
  }
}
