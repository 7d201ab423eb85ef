using System;
using ZaltaVex.Licensing.v3;
using Xunit;

namespace Tests.ZaltaVexLicensing
{
    public class ActivationProfileCollectionTests
    {
        [Fact]
        public void Add_insert_find_and_remove()
        {
            var a = new ActivationProfile { ReferenceId = 1 };
            var b = new ActivationProfile { ReferenceId = 2 };
            var c = new ActivationProfile { ReferenceId = 2 };
            var list = new ActivationProfileCollection();
            list.AddRange(new[] { a, c });
            list.Insert(1, b);
            Assert.Same(b, list[1]);
            Assert.Same(b, list["2"]);      // first match in list order wins
            Assert.Null(list["7"]);
            Assert.Equal(2, list.IndexOf(c));
            list.Remove(b);
            Assert.False(list.Contains(b));
            Assert.Same(c, list["2"]);
            Assert.Throws<ArgumentOutOfRangeException>(() => list[5]);
        }
    }
}
