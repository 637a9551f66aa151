/*
 * Tests GridViewDetailHelper.GetDetailInfos, which turns one row object and a set of field/label
 * args into label and text pairs. Results follow the row type's property order, not the order of
 * the args. DateTime values are formatted to seconds, and DateTime.MinValue and MaxValue become
 * empty text. Args naming no property are dropped, a null row gives an empty list, and two args
 * for one field throw.
 */
using System;
using System.Linq;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class GridViewDetailHelperTests
    {
        /// <summary>
        /// Property order here (Name, Created, Modified) is the order the results come back in.
        /// </summary>
        public class Row
        {
            public string Name { get; set; }

            public DateTime Created { get; set; }

            public DateTime Modified { get; set; }
        }

        private static GridViewDetailArgs Arg(string field, string label)
        {
            // The field name goes into the property spelled Filed.
            return new GridViewDetailArgs { Filed = field, Label = label };
        }

        [Fact]
        public void GetDetailInfos_GivesLabelAndTextInPropertyOrder()
        {
            var row = new Row { Name = "a.txt", Created = new DateTime(2024, 3, 5, 14, 7, 9) };

            var infos = GridViewDetailHelper.GetDetailInfos(row, new[] { Arg("Created", "创建时间"), Arg("Name", "名称") });

            // Args are given as Created then Name, yet results come back as Name then Created,
            // matching the declaration order of Row.
            Assert.Equal(new[] { "名称", "创建时间" }, infos.Select(i => i.Label));
            // 14:07:09 on 5 March 2024 comes out as "2024-03-05 14:07:09", so the format is
            // year-month-day with a 24-hour clock.
            Assert.Equal(new[] { "a.txt", "2024-03-05 14:07:09" }, infos.Select(i => i.Text));
        }

        [Fact]
        public void GetDetailInfos_BlanksMinAndMaxDatesAndDropsArgsThatNameNoProperty()
        {
            var row = new Row { Created = DateTime.MinValue, Modified = DateTime.MaxValue };

            var infos = GridViewDetailHelper.GetDetailInfos(row, new[] { Arg("Created", "创建"), Arg("Modified", "修改"), Arg("Missing", "无") });

            Assert.Equal(new[] { "创建", "修改" }, infos.Select(i => i.Label));
            // Both extreme dates give empty text, and "Missing" gives no entry at all, so only two
            // infos remain.
            Assert.All(infos, i => Assert.Equal(string.Empty, i.Text));
        }

        [Fact]
        public void GetDetailInfos_NullRowGivesEmptyList()
        {
            Assert.Empty(GridViewDetailHelper.GetDetailInfos(null, new[] { Arg("Name", "名称") }));
        }

        [Fact]
        public void GetDetailInfos_TwoArgsWithOneFieldThrow()
        {
            // Duplicate field names fail with InvalidOperationException rather than one label
            // winning.
            Assert.Throws<InvalidOperationException>(() => GridViewDetailHelper.GetDetailInfos(new Row(), new[] { Arg("Name", "a"), Arg("Name", "b") }));
        }
    }
}
