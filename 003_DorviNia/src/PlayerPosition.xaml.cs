/*
 * Wraps the position combo box and exposes it, so callers read and change its selection directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace DorviNia
{
	public partial class PlayerPosition : UserControl
	{
		///////////////////////////////////////////////////////
		public PlayerPosition()
		{
			InitializeComponent();
		}

        public ComboBox PositionInHand
        {
            get { return PositionInHandComboBox; }
        }

    }
}
