using System.Windows.Forms;

namespace CalleDor._5
{
    class VideoControl : UserControl
    {
    }
}
