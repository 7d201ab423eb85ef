/*
 * Internal two-value enum telling tool-tip use apart from scroll-tip use.
 */
namespace Alnonix.Controls
{
  internal enum UsageEnum {
    ToolTip,
    ScrollTip
  }
}
