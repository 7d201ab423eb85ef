/*
 * Edits the database connection settings and manages an extra database index. OK first tests a
 * connection with the values typed into the form, and only on success saves the settings, clears
 * the data-access cache and raises the settings-changed notification. Cancel reloads the settings
 * so unsaved edits are discarded. The two index buttons ask for confirmation and then run index
 * creation or removal on a thread-pool thread.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Threading;
using DorviNia.Properties;

namespace DorviNia
{
    public partial class DatabaseSettings : Window
    {
        public DatabaseSettings()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // On failure the dialog stays open and nothing is saved, so the user can correct the
            // values and retry.
            if(BelteLinDataAccess.Instance().TestConnection(PostgreServer.Text, PostgrePort.Text, PostgreUser.Text, PostgrePassword.Text))
            {
                this.DialogResult = true;
                // Saving comes after the successful test, and the cache is cleared afterwards so
                // later queries do not reuse results from the old connection.
                Settings.Default.Save();
                BelteLinDataAccess.Instance().ClearCache();
                Common.Instance().OnSettingsChanged();
            }
            else
            {
                System.Windows.MessageBox.Show("Cannot connect to Hold'em Manager database. See log file for details.\nSettings not saved.", "Database Connection Error", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Reload restores the last saved settings, undoing any edits made while the dialog was
            // open.
            Settings.Default.Reload();
            this.DialogResult = false;
        }

        private void CreateIndexButton_Click(object sender, RoutedEventArgs e)
        {
            Object param = null;
            if (System.Windows.MessageBox.Show("Add the Hold'em Vision index to your Hold'em Manager database?\r\nThis index makes Hold'em Vision queries MUCH faster.\r\n\r\nJust so you know exactly what will be added, the following SQL\r\nstatement is used to create the new index:\r\n\r\n    CREATE INDEX playerhandscashkeycolumns_ha_idx1\r\n    ON playerhandscashkeycolumns\r\n    USING btree\r\n    (playerhand_id);\r\n\r\nDepending on the size of your database, it may take a few minutes\r\nfor the index to be created.\r\n", "Create Hold'em Vision Index", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Index creation can take minutes, so it runs on the thread pool to keep the
                // window responsive; param is the null state argument passed to the callback.
                ThreadPool.QueueUserWorkItem(new WaitCallback(BelteLinDataAccess.Instance().CreateIndexes), param);
            }
        }

        private void DeleteIndexButton_Click(object sender, RoutedEventArgs e)
        {
            Object param = null;
            if (System.Windows.MessageBox.Show("Remove the Hold'em Vision index from your Hold'em Manager database?", "Remove Hold'em Vision Index", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                ThreadPool.QueueUserWorkItem(new WaitCallback(BelteLinDataAccess.Instance().DropIndexes), param);
            }
        }
    }
}
