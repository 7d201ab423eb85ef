// Stand-in for Syncfusion's SplitContainerAdv: the WinForms SplitContainer.
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
    public partial class SplitContainerAdv : SplitContainer
    {
    }
}
