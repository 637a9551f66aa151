// 替身：DevExpress 表格与树列表（DevExpress.Xpf.Grid）中被本程序集使用的类型。
using System;
using System.Collections;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// 行数据
    /// </summary>
    public class RowData
    {
        /// <summary>
        /// 行绑定的数据对象
        /// </summary>
        public object Row { get; set; }
    }

    /// <summary>
    /// 单元格数据，作为单元格内容的DataContext
    /// </summary>
    public class EditGridCellData
    {
        /// <summary>
        /// 所在行
        /// </summary>
        public RowData RowData { get; set; }

        /// <summary>
        /// 所在视图
        /// </summary>
        public DependencyObject View { get; set; }
    }

    /// <summary>
    /// 选中项改变参数
    /// </summary>
    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object oldItem, object newItem)
        {
            OldItem = oldItem;
            NewItem = newItem;
        }

        /// <summary>
        /// 原选中项
        /// </summary>
        public object OldItem { get; private set; }

        /// <summary>
        /// 新选中项
        /// </summary>
        public object NewItem { get; private set; }
    }

    /// <summary>
    /// 子节点选择器
    /// </summary>
    public interface IChildNodesSelector
    {
        /// <summary>
        /// 返回节点的子节点
        /// </summary>
        IEnumerable SelectChildren(object item);
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    /// <summary>
    /// 节点改变参数
    /// </summary>
    public class TreeListNodeChangedEventArgs : EventArgs
    {
        public TreeListNodeChangedEventArgs(object node)
        {
            Node = node;
        }

        /// <summary>
        /// 改变的节点
        /// </summary>
        public object Node { get; private set; }
    }
}
