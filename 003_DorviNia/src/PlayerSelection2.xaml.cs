using System.Windows.Controls;

namespace DorviNia
{
    public partial class PlayerSelection2 : UserControl
    {
        public PlayerSelection2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A read-only property for the PlayerSelection's MinHands op.
        /// </summary>
        public TextBox MinHands
        {
            // Exposes the box itself, so callers parse the text and choose the default.
            get { return MinHandsTextBox; }
        }
    }
}
