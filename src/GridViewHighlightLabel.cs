/*
 * A highlight label for grid or tree cells. Once its template is applied, it binds its highlight
 * text to the HighlightText property of the GridView or TreeView that contains the cell's view.
 */
using System.Windows.Controls;
using System.Windows;
using DORREVEX.XDD.Control;
using System.Windows.Data;
using System.Wpf.Control;
using System.Wpf.Control.XlyControls;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class GridViewHighlightLabel : XlyHighlightLabel
    {
        public GridViewHighlightLabel()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The lookup runs only when the DataContext is an EditGridCellData; otherwise no
            // binding is set.
            DevExpress.Xpf.Grid.EditGridCellData data = this.DataContext as DevExpress.Xpf.Grid.EditGridCellData;
            Control tmpControl = null;
            if (data != null)
            {
                tmpControl = ControlExtension.GetAncestorByType<DORREVEX.XDD.Control.GridView>(data.View);
                if (tmpControl == null)
                {
                    // A GridView ancestor is searched for first; the TreeView is tried only when
                    // none is found.
                    tmpControl = ControlExtension.GetAncestorByType<DORREVEX.XDD.Control.TreeView>(data.View);
                }
            }
            if (tmpControl != null)
            {
                Binding binding = new Binding();
                binding.Source = tmpControl;
                binding.Path = new PropertyPath("HighlightText");
                this.SetBinding(XlyHighlightLabel.HighlightTextProperty, binding);
            }
        }
    }
}
