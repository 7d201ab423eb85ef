using System.Linq;
using Alnonix.SftTreeNET;
using Xunit;

namespace Tests.AlnonixSftTreeNET
{
	[Collection("Alnonix")]
	public class SortTests
	{
		private static string[] Column(ItemCollectionClass items, int col)
		{
			return items.Cast<ItemClass>().Select(i => i.Cells[col].Text).ToArray();
		}

		[Fact]
		public void SortsByTheComparersColumn()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Columns.Count = 2;
			tree.ItemCollection.Add(new[] { "b", "2" });
			tree.ItemCollection.Add(new[] { "c", "1" });
			tree.ItemCollection.Add(new[] { "a", "3" });

			tree.ItemCollection.Sort(new SortDescending(1));
			Assert.Equal(new[] { "a", "b", "c" }, Column(tree.ItemCollection, 0));

			// Without a comparer the first displayed column sorts ascending.
			tree.ItemCollection.Sort();
			Assert.Equal(new[] { "a", "b", "c" }, Column(tree.ItemCollection, 0));
			tree.ItemCollection.Sort(new SortAscending(1));
			Assert.Equal(new[] { "1", "2", "3" }, Column(tree.ItemCollection, 1));
		}

		[Fact]
		public void ASingleItemIsLeftAsItIs()
		{
			SftTree tree = TreeBehindLicence.Create();
			ItemClass p = tree.ItemCollection.Add("p");
			p.Add("z");
			p.Add("y");
			// A collection of one item returns before sorting, so its children stay unsorted too.
			tree.ItemCollection.Sort(new SortAscending(0), true);
			Assert.Equal(new[] { "z", "y" }, Column(p.Children, 0));
		}

		[Fact]
		public void RecursiveSortReachesChildrenAndKeepsCollapse()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.ItemCollection.Add("q");
			ItemClass p = tree.ItemCollection.Add("p");
			p.Add("z");
			p.Add("y");
			p.Collapse(Alnonix.Controls.CollapseStyleEnum.All);

			tree.ItemCollection.Sort(new SortAscending(0), false);
			Assert.Equal(new[] { "p", "q" }, Column(tree.ItemCollection, 0));
			Assert.Equal(new[] { "z", "y" }, Column(p.Children, 0));

			tree.ItemCollection.Sort(new SortAscending(0), true);
			Assert.Equal(new[] { "y", "z" }, Column(p.Children, 0));
			Assert.False(p.Expanded);
			Assert.Equal(2, tree.VisibleItems);
		}
	}
}
