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
            // Raised with no null check, so a selection change throws if nothing has subscribed to
            // ProfileChanged yet.
            ProfileChanged(this, new RoutedEventArgs());
        }
    }
}
