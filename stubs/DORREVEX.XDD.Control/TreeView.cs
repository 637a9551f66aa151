// 替身：厂商控件库 DORREVEX.XDD.Control 的树控件。
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 树控件：可由ChildNodesSelector提供子节点，选中项与节点改变时触发事件
    /// </summary>
    public class TreeView : System.Windows.Controls.TreeView
    {
        public static readonly DependencyProperty HighlightTextProperty = DependencyProperty.Register("HighlightText", typeof(string), typeof(TreeView), new PropertyMetadata(null));

        public static readonly DependencyProperty ChildNodesSelectorProperty = DependencyProperty.Register("ChildNodesSelector", typeof(IChildNodesSelector), typeof(TreeView), new PropertyMetadata(null));

        /// <summary>
        /// 所属案例
        /// </summary>
        public object Domain { get; set; }

        /// <summary>
        /// 高亮显示的文本
        /// </summary>
        public string HighlightText
        {
            get { return (string)GetValue(HighlightTextProperty); }
            set { SetValue(HighlightTextProperty, value); }
        }

        /// <summary>
        /// 子节点选择器，设置后节点的子节点取自其SelectChildren
        /// </summary>
        public IChildNodesSelector ChildNodesSelector
        {
            get { return (IChildNodesSelector)GetValue(ChildNodesSelectorProperty); }
            set { SetValue(ChildNodesSelectorProperty, value); }
        }

        /// <summary>
        /// 选中项改变
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs> OnSelectedChanged;

        /// <summary>
        /// 节点改变
        /// </summary>
        public event EventHandler<TreeListNodeChangedEventArgs> OnNodeChanged;

        /// <summary>
        /// 当前选中的数据
        /// </summary>
        public object GetSelectedValue()
        {
            return SelectedItem;
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            OnSelectedChanged?.Invoke(this, new SelectedItemChangedEventArgs(e.OldValue, e.NewValue));
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            RaiseNodeChanged(e);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeNodeItem(this);
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            SelectChildren((ItemsControl)element, item);
        }

        internal void SelectChildren(ItemsControl container, object item)
        {
            if (ChildNodesSelector != null)
            {
                container.ItemsSource = ChildNodesSelector.SelectChildren(item);
            }
        }

        internal void RaiseNodeChanged(NotifyCollectionChangedEventArgs e)
        {
            var items = e.NewItems ?? e.OldItems;
            OnNodeChanged?.Invoke(this, new TreeListNodeChangedEventArgs(items == null || items.Count == 0 ? null : items[0]));
        }

        /// <summary>
        /// 树节点，其子节点与所属树使用同一规则
        /// </summary>
        private class TreeNodeItem : TreeViewItem
        {
            private readonly TreeView _Owner;

            public TreeNodeItem(TreeView owner)
            {
                _Owner = owner;
            }

            protected override DependencyObject GetContainerForItemOverride()
            {
                return new TreeNodeItem(_Owner);
            }

            protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
            {
                base.PrepareContainerForItemOverride(element, item);
                _Owner.SelectChildren((ItemsControl)element, item);
            }

            protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
            {
                base.OnItemsChanged(e);
                _Owner.RaiseNodeChanged(e);
            }
        }
    }
}
