/*
 * Handles the detail button inside a grid cell. It takes the cell's row object and builds field
 * and label pairs from the row type's display attributes, ordered by ColumnIndex. When there are
 * no display attributes, it uses a single NodeText entry instead. The helper turns these pairs
 * into label and text rows, which are shown in a topmost window.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using DORREVEX.DF.FoundationService.Localization;
using DORREVEX.DF.Domain;
using DORREVEX.Presentation.Core;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// GridViewDetailActiveControl.xaml 的交互逻辑
    /// </summary>
    public partial class GridViewDetailActiveControl : UserControl
    {
        public GridViewDetailActiveControl()
        {
            InitializeComponent();
        }

        void btDetail_Click(object sender, RoutedEventArgs e)
        {
            // The control must sit in a grid cell whose DataContext is EditGridCellData, because
            // RowData.Row supplies the object to describe.
            var data = DataContext as EditGridCellData;
            var args = new List<GridViewDetailArgs>();
            var dataObject = data.RowData.Row;
            DisplayAttributeManager.FindDisplaySettingAttributes(dataObject.GetType());
            var displayAttributes = DisplayAttributeManager.FindDisplayAttributes(dataObject.GetType());
            if (displayAttributes.IsValid() == true)
            {
                // Filed takes the name of the attribute's owning member, which the helper matches
                // against property names. ColumnIndex only orders this list, since the helper
                // emits rows in property order.
                foreach (var displayAttribute in displayAttributes.OrderBy(a => a.ColumnIndex))
                {
                    var arg = new GridViewDetailArgs();
                    arg.Filed = displayAttribute.Owner.Name;
                    arg.Label = displayAttribute.Text;
                    args.Add(arg);
                }
            }
            else
            {
                // Without display attributes, only a property named NodeText is shown, and a row
                // type lacking one yields an empty detail list.
                var arg = new GridViewDetailArgs();
                arg.Filed = "NodeText";
                arg.Label = DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_MingCheng_04077");
                args.Add(arg);
            }
            var infos = GridViewDetailHelper.GetDetailInfos(dataObject, args);
            var view = new GridViewDetailControl() { ItemsSource = infos };
            // Show is modeless, so the handler returns at once and every click opens another
            // window.
            var window = GlobalView.GetWindow(view, DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_XiangXiXinXi_04078"), "Detail");
            window.Style = GlobalView.CloseWindowStyle;
            window.ShowInTaskbar = false;
            window.Topmost = true;
            window.Show();
        }
    }
}
