/*
 * Provides the code-behind for a user control holding a tab control. The constructor subscribes to
 * the dispatcher's unhandled-exception event, so exceptions on the UI thread are logged, reported
 * in a message box and marked handled. When the selected tab changes, the handler checks tabs 5, 6
 * and 7 against a licensed feature each. If the feature is not licensed, it shows a warning and
 * hides that tab's query button.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using BelteLin;
using Visifire.Commons;
using Visifire.Charts;
using ZaltaVex.Licensing.v3;
using HoldemHand;

namespace DorviNia
{
    /// <summary>
    /// Interaction logic for Control.xaml
    /// </summary>
    public partial class Control : UserControl
    {
        public Control() 
        {
            InitializeComponent();

            // look for unhandled GUI-based exceptions
            Dispatcher.UnhandledException += Dispatcher_UnhandledException;
        }

        /// <summary>
        /// Logs the full exception text, but shows the user only the message.
        /// </summary>
        void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Common.Instance().Logger.Error(String.Format("An unhandled exception occurred: {0}", e.Exception.ToString()));
            MessageBox.Show(String.Format("Hold'em Vision encountered an unrecoverable error:\n{0}", e.Exception.Message), "Unrecoverable Error", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marking the exception handled keeps the dispatcher running after the message box is
            // closed, so the application does not terminate.
            e.Handled = true;
        }

        /// <summary>
        /// Index 5 maps to CBetRanges, 6 to LineExplorer and 7 to ShowdownEquityByPotSize. The tab
        /// still opens when unlicensed; only its query button is hidden.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Check to see if we have the right license to open this tab
            if (((TabControl)sender).SelectedIndex == 5)
            {
                if (!LicenseManager.IsFeatureLicensed(LicensedFeatures.CBetRanges))
                {
                    MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Nothing in this handler sets the button visible again, so it stays hidden
                    // for the rest of the control's lifetime.
                    CBetExplorerControl.QueryButton.Visibility = Visibility.Hidden;
                }
            }
            if (((TabControl)sender).SelectedIndex == 6)
            {
                if (!LicenseManager.IsFeatureLicensed(LicensedFeatures.LineExplorer))
                {
                    MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    LineExplorerControl.QueryButton.Visibility = Visibility.Hidden;
                }
            }
            if (((TabControl)sender).SelectedIndex == 7)
            {
                if (!LicenseManager.IsFeatureLicensed(LicensedFeatures.ShowdownEquityByPotSize))
                {
                    MessageBox.Show("This feature is only available with Hold'em Vision PRO", "Hold'em Vision", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    ShowdownWinRateControl.QueryButton.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
