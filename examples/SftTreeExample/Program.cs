using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Alnonix.Controls;
using Alnonix.SftTreeNET;

// Shows a multi-column tree with a few columns and items. The tree's licence check stays in force:
// where no licence is found the constructor refuses, and the example says so and stops.
static class Program
{
	[STAThread]
	static int Main()
	{
		SftTree tree;
		try {
			tree = new SftTree();
		} catch (LicenseException e) {
			Console.Error.WriteLine(e.Message);
			return 1;
		}

		tree.Columns.Count = 3;
		tree.Columns[0].Width = 160;
		tree.Columns[1].Width = 80;
		tree.Columns[2].Width = 120;
		ItemClass fruit = tree.ItemCollection.Add(new[] { "Fruit", "3", "" });
		fruit.Add(new[] { "Apple", "1", "red" });
		fruit.Add(new[] { "Banana", "1", "yellow" });
		fruit.Add(new[] { "Cherry", "1", "red" }).Cells[2].Parts.Add(new CheckBoxPartClass(true));
		ItemClass veg = tree.ItemCollection.Add(new[] { "Vegetables", "2", "" });
		veg.Add(new[] { "Carrot", "1", "orange" });
		veg.Add(new[] { "Pea", "1", "green" }).Cells[2].Parts.Add(new ProgressBarPartClass(0, 100, 40, 40, 10, GadgetAppearanceEnum.Default, Color.Green, Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Vertical));
		tree.ItemCollection.Sort(new SortAscending(0), true);

		Form form = new Form { Text = "SftTree example", Size = new Size(420, 300) };
		tree.Dock = DockStyle.Fill;
		form.Controls.Add(tree);
		Application.Run(form);
		return 0;
	}
}
