using System;
using System.Windows;
using System.Windows.Controls;
using DorviNia;

namespace HoldemVision
{
    /// <summary>The host's main window: the DorviNia control with the menu items that open its settings and PRO panels.</summary>
    public class HostWindow : Window
    {
        public HostWindow()
        {
            Title = "Hold'em Vision";
            Width = 1200;
            Height = 800;
            var menu = new Menu();
            var settings = new MenuItem { Header = "Database settings..." };
            settings.Click += (s, e) => new DatabaseSettings { Owner = this }.ShowDialog();
            var pro = new MenuItem { Header = "Get PRO..." };
            pro.Click += (s, e) => new Window { Title = "Hold'em Vision PRO", Width = 500, Height = 400, Owner = this, Content = new GetPRO() }.Show();
            menu.Items.Add(settings);
            menu.Items.Add(pro);
            var panel = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            panel.Children.Add(menu);
            panel.Children.Add(new DorviNia.Control());
            Content = panel;
        }
    }

    public static class Program
    {
        [STAThread]
        static void Main()
        {
            new Application().Run(new HostWindow());
        }
    }
}
