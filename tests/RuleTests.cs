/*
 * The rules the jobs rest on: the pager's page arithmetic and the cell editor registry.
 */
using System.Linq;
using BansheeGz.BGDatabase;
using Xunit;

namespace RuntimeEditor.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ThePagerKeepsOnlyTheRowsOfItsPageAndMovesBackAPagePastTheEnd()
        {
            // Built only for its side effect: Program.Start sets up the example database that Meta
            // then reads through BGRepo.I.
            new Driver();
            var items = Driver.Meta("Items");
            var pageSize = 2;
            // The page size lives in a local that the pager reads and writes through the two
            // delegates. Pages are counted from zero: with three rows (Sword, Shield, Potion) and
            // two per page, page 1 holds only Potion.
            var pager = new BGRuntimePager(() => items.CountEntities) {SizeGetter = () => pageSize, SizeSetter = size => pageSize = size, Page = 1};

            var rows = items.FindEntities();
            pager.Filter(rows);
            Assert.Equal(new[] {"Potion"}, rows.Select(e => e.Name));

            // Page 5 lies past the end. Filtering puts Page back on 1, the last page for three
            // rows at two per page.
            pager.Page = 5;
            rows = items.FindEntities();
            pager.Filter(rows);
            Assert.Equal(1, pager.Page);
            Assert.Equal(new[] {"Potion"}, rows.Select(e => e.Name));

            // A page size of zero leaves the list whole, so all three rows stay.
            pageSize = 0;
            pager.Page = 0;
            rows = items.FindEntities();
            pager.Filter(rows);
            Assert.Equal(3, rows.Count);
        }

        [Fact]
        public void TheRegistryGivesAFreshManagerPerLookupAndScansAgainAfterReset()
        {
            var first = BGRuntimeFieldManager.GetManager(typeof(BGFieldListDouble));
            Assert.IsType<BGRuntimeFieldManagerListDouble>(first);
            // Each lookup builds a new manager instance rather than handing back a shared one.
            Assert.NotSame(first, BGRuntimeFieldManager.GetManager(typeof(BGFieldListDouble)));

            // After Reset, a lookup still resolves the same manager type for the field type.
            BGRuntimeFieldManager.Reset();
            Assert.IsType<BGRuntimeFieldManagerListDouble>(BGRuntimeFieldManager.GetManager(typeof(BGFieldListDouble)));
        }
    }
}
