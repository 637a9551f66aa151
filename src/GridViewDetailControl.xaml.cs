/*
 * Hosts the detail view as a user control. Its ItemsSource dependency property carries the rows to
 * show, such as the GridViewDetailInfo list that the detail button builds.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using DORREVEX.DF.Domain;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// GridViewDetailControl.xaml 的交互逻辑
    /// </summary>
    public partial class GridViewDetailControl : UserControl
    {
        public GridViewDetailControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default is null, so nothing is listed until a value is assigned.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(GridViewDetailControl), new UIPropertyMetadata(null));
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
    }
}
