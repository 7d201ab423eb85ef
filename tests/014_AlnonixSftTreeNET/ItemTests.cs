using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Alnonix.Controls;
using Alnonix.SftTreeNET;
using Xunit;

namespace Tests.AlnonixSftTreeNET
{
	[Collection("Alnonix")]
	public class ItemTests
	{
		[Fact]
		public void AddExpandCollapseRemoveChangesVisibleRows()
		{
			SftTree tree = TreeBehindLicence.Create();
			ItemClass a = tree.ItemCollection.Add("a");
			ItemClass b = tree.ItemCollection.Add("b");
			ItemClass a1 = a.Add("a1");
			a1.Add("a11");
			// New items start expanded.
			Assert.Equal(4, tree.TotalItems);
			Assert.Equal(4, tree.VisibleItems);

			a.Collapse(CollapseStyleEnum.All);
			Assert.Equal(2, tree.VisibleItems);
			Assert.Equal(1, b.VisibleIndex);
			Assert.False(a1.Expanded);

			a.Expand(ExpandStyleEnum.DirectOnly);
			Assert.Equal(3, tree.VisibleItems);
			Assert.Equal(2, b.VisibleIndex);

			a.Collapse(CollapseStyleEnum.All);
			a.Expand(ExpandStyleEnum.All);
			Assert.Equal(4, tree.VisibleItems);

			a1.Remove();
			Assert.Equal(2, tree.TotalItems);
			Assert.Same(b, a.NextVisible);
		}

		[Fact]
		public void ExpandAndRemoveRaiseTheirEvents()
		{
			SftTree tree = TreeBehindLicence.Create();
			ItemClass a = tree.ItemCollection.Add("a");
			ItemClass a1 = a.Add("a1");
			a.Collapse(CollapseStyleEnum.All);
			var seen = new List<string>();
			tree.ItemExpanded += (s, e) => seen.Add("expanded " + e.Item.Cells[0].Text);
			tree.ItemCollapsed += (s, e) => seen.Add("collapsed " + e.Item.Cells[0].Text);
			tree.ItemRemoved += (s, e) => seen.Add("removed " + e.Item.Cells[0].Text);
			a.Expand(ExpandStyleEnum.Simple);
			a.Collapse(CollapseStyleEnum.All);
			a1.Remove();
			Assert.Equal(new[] { "expanded a", "collapsed a", "removed a1" }, seen);
		}

		[Fact]
		public void CopyingAnItemWhoseCellsWereNeverUsedWorks()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Size = new Size(200, 150);
			tree.Columns.Count = 2;
			for (int i = 0; i < 30; i++) {
				tree.ItemCollection.Add("i" + i);
			}
			// A row below the visible page is never measured, so its cells are not made yet.
			ItemClass below = tree.ItemCollection.Add();
			ItemClass copy = below.Copy(tree.ItemCollection, false);
			Assert.Equal(32, tree.TotalItems);
			Assert.Equal(2, copy.Cells.Count);
		}

		[Fact]
		public void ASetBottomItemIsTheLastFullRowWhenRowHeightsDiffer()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Size = new Size(200, 150);
			for (int i = 0; i < 20; i++) {
				tree.ItemCollection.Add("i" + i);
			}
			tree.ItemCollection[9].MinHeight = 100;
			tree.BottomItem = tree.ItemCollection[10];
			Assert.Same(tree.ItemCollection[10], tree.BottomItem);
		}

		[Fact]
		public void PrefixSearchPassesOverItemsWithoutTagString()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.ItemCollection.Add("a").TagString = "apple";
			tree.ItemCollection.Add("b");
			ItemClass c = tree.ItemCollection.Add("c");
			c.TagString = "cherry";
			Assert.Same(c, tree.FindItemTagString("ch", false, false, false, null, true, false));
		}
	}
}
