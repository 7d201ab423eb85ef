using System.Windows.Forms;

namespace CalleDor._5
{
	internal class VideoControl : UserControl
	{
		private sealed class VideoState
		{
			public VideoState()
			{
			}
        }
    }
}
