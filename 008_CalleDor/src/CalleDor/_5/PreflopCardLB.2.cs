/*
 * Label subclass whose constructor starts each new instance with isSelected set to false.
 */
using System.Windows.Forms;

namespace CalleDor._5
{
	internal partial class PreflopCardLB : Label
	{
		public PreflopCardLB() => isSelected = false;
	}
}
