/*
 * Panel with two buttons: one opens the license registration form, the other opens a product page
 * in the default browser and shows a message box if starting the browser throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace DorviNia
{
	/// <summary>
	/// Interaction logic for GetPRO.xaml
	/// </summary>
	public partial class GetPRO : UserControl
	{
		public GetPRO()
		{
			this.InitializeComponent();
		}

		private void RegisterButton_Click(object sender, RoutedEventArgs e)
		{
			LicenseManager.ShowLicenseRegistrationForm();
		}

		private void LearnMoreButton_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Process.Start("http://www.vendor.example/buy/8/Pro");
			}
			catch (Exception)
			{
				MessageBox.Show("Error launching your browser.\nPlease visit http://www.vendor.example for more information");
			}
		}
	}
}
