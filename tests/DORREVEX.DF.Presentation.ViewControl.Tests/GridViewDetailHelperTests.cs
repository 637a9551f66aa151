using System;
using System.Linq;
using DORREVEX.DF.Presentation.ViewControl;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class GridViewDetailHelperTests
    {
        public class Row
        {
            public string Name { get; set; }

            public DateTime Created { get; set; }
        }

        [Fact]
        public void GetDetailInfos_GivesLabelAndTextForEachNamedProperty()
        {
            var row = new Row { Name = "a.txt", Created = new DateTime(2024, 3, 5, 14, 7, 9) };
            var args = new[]
            {
                new GridViewDetailArgs { Filed = "Created", Label = "创建时间" },
                new GridViewDetailArgs { Filed = "Name", Label = "名称" }
            };

            var infos = GridViewDetailHelper.GetDetailInfos(row, args);

            Assert.Equal(new[] { "名称", "创建时间" }, infos.Select(i => i.Label));
            Assert.Equal(new[] { "a.txt", "2024-03-05 14:07:09" }, infos.Select(i => i.Text));
        }
    }
}
