using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class PlayerProfileType : UserControl
    {
        public PlayerProfileType()
        {
            InitializeComponent();
        }

        public event RoutedEventHandler ProfileTypeChanged;

        /// <summary>
        /// The default is checked before the handlers are attached, so the initial selection does
        /// not raise ProfileTypeChanged.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Use the simple profile type as default
            SimpleProfileType.IsChecked = true;

            // Add handlers to check or uncheck the profile type
            AutoRateProfileType.Checked += new RoutedEventHandler(AutoRateProfileType_Checked);
            SimpleProfileType.Checked += new RoutedEventHandler(SimpleProfileType_Checked);
        }

        /// <summary>
        /// The checked event handler for auto rate player profile type.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The routed event parameters</param>
        private void AutoRateProfileType_Checked(object sender, RoutedEventArgs e)
        {
            // Checked fires only on checking, but this guard keeps the licence prompt from showing
            // if the button is not actually checked.
            if (AutoRateProfileType.IsChecked == false) return;

            // Auto rate is only announced when licensed; otherwise the user is told and the
            // selection falls back to Simple.
            if (LicenseManager.IsFeatureLicensed(LicensedFeatures.AutoRatePlayerProfiles))
            {
                if (ProfileTypeChanged != null)
                {
                    ProfileTypeChanged(this, new RoutedEventArgs());
                }
            }
            else
            {
                MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                // Checking Simple runs SimpleProfileType_Checked, so listeners still get one
                // ProfileTypeChanged, now for the simple type.
                SimpleProfileType.IsChecked = true;
            }
        }

        /// <summary>
        /// The checked event handler for simple player profile type.
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The routed event parameters</param>
        private void SimpleProfileType_Checked(object sender, RoutedEventArgs e)
        {
            if (ProfileTypeChanged != null)
            {
                ProfileTypeChanged(this, new RoutedEventArgs());
            }
        }
    }
}
