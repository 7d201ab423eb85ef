using System.Drawing;
using System.Reflection;
using Alnonix.Controls;
using Alnonix.SftTreeNET;
using Xunit;

namespace Tests.AlnonixSftTreeNET
{
	[Collection("Alnonix")]
	public class CellTests
	{
		[Fact]
		public void CellTextIsItsFirstTextPart()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Columns.Count = 2;
			CellClass cell = tree.ItemCollection.Add(new[] { "a", "b" }).Cells[1];
			Assert.Equal("b", cell.Text);
			cell.Parts.Insert(0, new ImagePartClass(new Bitmap(8, 8)));
			cell.Text = "c";
			Assert.Equal(2, cell.Parts.Count);
			Assert.Equal("c", ((TextPartClass)cell.Parts[1]).Text);
		}

		[Fact]
		public void HierarchyCellWidthGrowsOneIndentPerLevel()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Columns.Count = 2;
			ItemClass a = tree.ItemCollection.Add(new[] { "same", "same" });
			ItemClass a1 = a.Add(new[] { "same", "same" });
			using (Graphics g = tree.CreateGraphics()) {
				Size top = a.Cells[0].BestDimensions(g, 1000);
				Size child = a1.Cells[0].BestDimensions(g, 1000);
				Assert.Equal(tree.Dimensions.LevelIndent, child.Width - top.Width);
				// Column 1 shows no hierarchy, so the level adds nothing there.
				Assert.Equal(a.Cells[1].BestDimensions(g, 1000), a1.Cells[1].BestDimensions(g, 1000));
				Assert.True(top.Width > a.Cells[1].BestDimensions(g, 1000).Width);
			}
		}

		[Fact]
		public void OptimalColumnWidthMeasuresOnlyMaxScanItems()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.ItemCollection.Add("a");
			tree.ItemCollection.Add("a");
			tree.ItemCollection.Add("a text much wider than the first two");
			ColumnClass col = tree.Columns[0];
			int firstTwo = col.GetOptimalWidth(2, false, false, true, false);
			Assert.Equal(col.GetOptimalWidth(1, false, false, true, false), firstTwo);
			Assert.True(col.GetOptimalWidth(0, false, false, true, false) > firstTwo);
		}

		[Fact]
		public void FirstVisibleCellInRightPaneIsTheOneAfterTheSplitter()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Columns.Count = 3;
			ItemClass item = tree.ItemCollection.Add(new[] { "a", "b", "c" });
			tree.Splitter.Visible = true;
			tree.Splitter.Left.Columns = 1;
			Assert.False(item.Cells[0].IsFirstDisplayedAndVisibleInRightPane);
			Assert.True(item.Cells[1].IsFirstDisplayedAndVisibleInRightPane);
			tree.Columns[1].Width = 0;
			Assert.False(item.Cells[1].IsFirstDisplayedAndVisibleInRightPane);
			Assert.True(item.Cells[2].IsFirstDisplayedAndVisibleInRightPane);
		}

		[Fact]
		public void SelectedItemTextTakesTheFocusColourOnlyWithFocus()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.ForeColorSelected = Color.White;
			tree.ForeColorSelectedNoFocus = Color.Red;
			CellClass cell = tree.ItemCollection.Add("a").Cells[0];
			MethodInfo fg = typeof(CellClass).GetMethod("GetPartsFgColor", BindingFlags.Instance | BindingFlags.NonPublic);
			tree.SelectionOutlineStyle = SelectionOutlineStyleEnum.None;
			Assert.Equal(Color.White, fg.Invoke(cell, new object[] { true, true, true }));
			Assert.Equal(Color.Red, fg.Invoke(cell, new object[] { true, false, true }));
		}
	}
}
