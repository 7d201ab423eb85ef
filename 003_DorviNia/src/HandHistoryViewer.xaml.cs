/*
 * WPF window that builds its XAML content, then replaces its resources with a dictionary from
 * another assembly.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace DorviNia
{
    public partial class HandHistoryViewer : Window
    {
        public HandHistoryViewer()
        {
            InitializeComponent();

            // The pack URI points at a XAML file compiled into the HoldemVision assembly.
            this.Resources.Source = new Uri("pack://application:,,,/HoldemVision;component/" + "resources/ExpressionDark.xaml", UriKind.RelativeOrAbsolute);
        }
    }

}
