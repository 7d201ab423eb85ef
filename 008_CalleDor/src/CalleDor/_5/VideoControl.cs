using System.Windows.Forms;

namespace CalleDor._5
{
    partial class VideoControl : UserControl
    {
    }
}
