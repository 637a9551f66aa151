/*
 * Tests two pieces of DORREVEX.Presentation.Core: DisplayAttributeManager reading Display
 * attributes from a type's properties, and DFTreeNodeLogic building a list typed by the rows it is
 * given. Each found attribute carries its Text, ColumnIndex and the property it sits on in Owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DORREVEX.Presentation.Core;
using Xunit;

namespace DORREVEX.DF.Presentation.ViewControl.Tests
{
    public class PresentationCoreTests
    {
        public class Row
        {
            /// <summary>
            /// ColumnIndex runs opposite to declaration order, so sorting by it puts Created before
            /// Name.
            /// </summary>
            [Display(Text = "名称", ColumnIndex = 1)]
            public string Name { get; set; }

            [Display(Text = "时间", ColumnIndex = 0)]
            public DateTime Created { get; set; }

            /// <summary>
            /// Has no Display attribute, so only two attributes are expected.
            /// </summary>
            public string NodeText { get; set; }
        }

        [Fact]
        public void DisplayAttributeManager_FindsTheDisplayAttributesOfTheRowProperties()
        {
            // Called before FindDisplayAttributes, and its result is not used.
            DisplayAttributeManager.FindDisplaySettingAttributes(typeof(Row));
            var attributes = DisplayAttributeManager.FindDisplayAttributes(typeof(Row)).OrderBy(a => a.ColumnIndex).ToList();

            Assert.Equal(new[] { "时间", "名称" }, attributes.Select(a => a.Text));
            Assert.Equal(new[] { "Created", "Name" }, attributes.Select(a => a.Owner.Name));
        }

        [Fact]
        public void DFTreeNodeLogic_GivesTheRowsInAListOfTheirOwnType()
        {
            var rows = new List<object> { new Row(), new Row() };

            // The input is a List<object>, but the result is expected to be a List<Row> holding
            // the same rows in the same order.
            var list = DFTreeNodeLogic.Single.GetNodeTypeListWithFirstNode(rows);

            var typed = Assert.IsType<List<Row>>(list);
            Assert.Equal(rows, typed.Cast<object>());
        }
    }
}
