using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using Alnonix.Controls;
using Alnonix.SftTreeNET;
using Xunit;

namespace Tests.AlnonixSftTreeNET
{
	[Collection("Alnonix")]
	public class ContentsTests
	{
		private static SftTree Filled()
		{
			SftTree tree = TreeBehindLicence.Create();
			tree.Columns.Count = 2;
			ItemClass a = tree.ItemCollection.Add(new[] { "a", "1" });
			a.Add("a1").Cells[1].Parts.Add(new CheckBoxPartClass(true));
			tree.ItemCollection.Add("b");
			return tree;
		}

		[Fact]
		public void SavedItemsLoadBackIntoAnotherTree()
		{
			XmlDocument doc = SftTree.GetContents(Filled(), PersistContentsEnum.Contents);

			SftTree other = TreeBehindLicence.Create();
			other.Columns.Count = 2;
			other.ItemCollection.Add("old");
			// The checksum matches, so loading goes on to the licence check, which refuses before
			// anything is loaded.
			Assert.Throws<LicenseException>(() => SftTree.SetContents(other, doc, PersistContentsEnum.Contents));
			Assert.Equal("old", other.ItemCollection[0].Cells[0].Text);

			// The load behind that check.
			other.ItemCollection.Clear();
			new SerializeSupport(other.ProductName).LoadContents(doc, "Items", typeof(ItemCollectionClass), other.ItemCollection);
			Assert.Equal(3, other.TotalItems);
			Assert.Equal("1", other.ItemCollection[0].Cells[1].Text);
			ItemClass a1 = other.ItemCollection[0].Children[0];
			Assert.Equal("a1", a1.Cells[0].Text);
			Assert.True(((CheckBoxPartClass)a1.Cells[1].Parts[0]).Checked);
			Assert.Equal("b", other.ItemCollection[1].Cells[0].Text);
		}

		[Fact]
		public void SettingsAreSavedWithTheirAttributes()
		{
			SftTree tree = Filled();
			tree.Columns.Count = 3;
			XmlDocument doc = SftTree.GetContents(tree, PersistContentsEnum.Props);
			Assert.Equal("3", ((XmlElement)doc.DocumentElement["Properties"]["Columns"]).GetAttribute("Count"));
			Assert.Null(doc.DocumentElement["Items"]);

			SftTree other = TreeBehindLicence.Create();
			new SerializeSupport(other.ProductName).LoadContents(doc, "Properties", typeof(SftTree), other);
			Assert.Equal(3, other.Columns.Count);
		}

		[Fact]
		public void DocumentsFailingTheChecksumRuleAreRejected()
		{
			SftTree tree = Filled();
			XmlDocument doc = SftTree.GetContents(tree, PersistContentsEnum.Contents);
			XmlElement info = doc.DocumentElement["Information"];

			info.SetAttribute("LicenseKey", "x");
			Assert.Throws<FormatException>(() => SftTree.SetContents(tree, doc, PersistContentsEnum.Contents));

			XmlDocument noInfo = new XmlDocument();
			noInfo.LoadXml("<xml/>");
			Assert.Throws<ControlException>(() => SftTree.SetContents(tree, noInfo, PersistContentsEnum.Contents));

			// Another licence text no longer matches the key: the user is told and nothing loads.
			XmlDocument tampered = SftTree.GetContents(tree, PersistContentsEnum.Contents);
			tampered.DocumentElement["Information"].SetAttribute("License", "1234");
			var closer = new System.Windows.Forms.Timer { Interval = 200 };
			closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) { f.Close(); break; } };
			closer.Start();
			try {
				Assert.Throws<ControlException>(() => SftTree.SetContents(tree, tampered, PersistContentsEnum.Contents));
			} finally {
				closer.Dispose();
			}
			Assert.Equal(3, tree.TotalItems);
		}
	}
}
