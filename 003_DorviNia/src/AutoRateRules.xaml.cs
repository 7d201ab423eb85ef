using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for AutoRateRules.xaml
    /// </summary>
    public partial class AutoRateRules : UserControl
    {
        /// <summary>
        /// Fired on every rule-set combo selection change, with this control as sender.
        /// </summary>
        public event RoutedEventHandler ProfileChanged;

        public AutoRateRules()
        {
            InitializeComponent();
        }

        private void AutoRateRuleSetsCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Raised only when something has subscribed to
            // ProfileChanged.
            ProfileChanged?.Invoke(this, new RoutedEventArgs());
        }
    }
}
