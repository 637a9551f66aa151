/*
 * Combines a tree control and a multi-view control into one WPF user control and keeps them in
 * step. The constructor makes the tree the multi-view's owner, and setting Case passes the same
 * object to both. When the tree's selection changes, its selected value becomes the multi-view's
 * items-source owner before the selection event goes to outside subscribers. Node-change
 * notifications are passed on unchanged. The dependency properties give a host the data sources,
 * templates, context menu and module token for binding.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DORREVEX.XDD.Control;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using DORREVEX.DF.Domain;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public partial class TreeMulitiView : UserControl, IView
    {
        public TreeMulitiView()
        {
            // InitializeComponent creates the treeView and multiView fields from the XAML, so the
            // owner link below can only be set after it runs.
            InitializeComponent();
            this.multiView.OwnerTreeView = this.treeView;
        }

        /// <summary>
        /// Registered with empty metadata, so the default is null and no change callback runs; the
        /// class itself never reads or writes this value.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(TreeMulitiView), new PropertyMetadata());

        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// 获取当前控件的树型控件对象
        /// </summary>
        /// <returns>树型控件对象</returns>
        public DORREVEX.XDD.Control.TreeView GetTreeView()
        {
            return this.treeView;
        }

        /// <summary>
        /// 获取当前控件的多视图控件对象
        /// </summary>
        /// <returns>多视图控件</returns>
        public MultiView GetMultiView()
        {
            return this.multiView;
        }

        /// <summary>
        /// Case is a plain CLR property backed by this field, not a dependency property, so it can
        /// be assigned in code but cannot be the target of a binding.
        /// </summary>
        private Case _Case;

        public DORREVEX.DF.Domain.Case Case
        {
            get
            {
                return _Case;
            }
            set
            {
                // The setter has no equality check: assigning the same Case again pushes it to
                // both children again, and null is passed on as well.
                _Case = value;
                this.multiView.Case = value;
                // The tree receives the Case through its Domain property, so both children always
                // hold the same object that this control holds.
                this.treeView.Domain = value;
            }
        }

        #region Dependent Properties

        /// <summary>
        /// Raised only after the multi-view's items-source owner has been updated, so handlers
        /// already see the multi-view switched to the new node.
        /// </summary>
        public event EventHandler<SelectedItemChangedEventArgs> OnTreeViewSelectedChanged;

        /// <summary>
        /// Defaults to null, so the tree has no context menu until a host sets one.
        /// </summary>
        public static readonly DependencyProperty TreeContextMenuProperty = DependencyProperty.Register("TreeContextMenu", typeof(ContextMenu), typeof(TreeMulitiView), new UIPropertyMetadata(null));

        public ContextMenu TreeContextMenu
        {
            get { return (ContextMenu)this.GetValue(TreeContextMenuProperty); }
            set { this.SetValue(TreeContextMenuProperty, value); }
        }

        /// <summary>
        /// These properties reach the tree and the multi-view through the bindings in
        /// TreeMulitiView.xaml.
        /// </summary>
        public static readonly DependencyProperty TreeViewItemsSourceProperty =
            DependencyProperty.Register(nameof(TreeViewItemsSource), typeof(IEnumerable), typeof(TreeMulitiView), new UIPropertyMetadata());

        public IEnumerable TreeViewItemsSource
        {
            get { return (IEnumerable)GetValue(TreeViewItemsSourceProperty); }
            set { SetValue(TreeViewItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty TreeViewChildNodesSelectorProperty =
            DependencyProperty.Register(nameof(TreeViewChildNodesSelector), typeof(IChildNodesSelector), typeof(TreeMulitiView), new UIPropertyMetadata());

        public IChildNodesSelector TreeViewChildNodesSelector
        {
            get { return (IChildNodesSelector)this.GetValue(TreeViewChildNodesSelectorProperty); }
            set { this.SetValue(TreeViewChildNodesSelectorProperty, value); }
        }

        public static readonly DependencyProperty TreeViewItemTemplateProperty =
            DependencyProperty.Register(nameof(TreeViewItemTemplate), typeof(DataTemplate), typeof(TreeMulitiView), new UIPropertyMetadata());

        public DataTemplate TreeViewItemTemplate
        {
            get { return (DataTemplate)GetValue(TreeViewItemTemplateProperty); }
            set { SetValue(TreeViewItemTemplateProperty, value); }
        }

        public static readonly DependencyProperty MultiViewItemsSourceProperty =
            DependencyProperty.Register(nameof(MultiViewItemsSource), typeof(IEnumerable), typeof(TreeMulitiView), new UIPropertyMetadata());

        public IEnumerable MultiViewItemsSource
        {
            get { return (IEnumerable)this.GetValue(MultiViewItemsSourceProperty); }
            set { this.SetValue(MultiViewItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty MultiViewColumnSourceProperty =
            DependencyProperty.Register(nameof(MultiViewColumnSource), typeof(IEnumerable), typeof(TreeMulitiView), new UIPropertyMetadata());

        public IEnumerable MultiViewColumnSource
        {
            get { return (IEnumerable)this.GetValue(MultiViewColumnSourceProperty); }
            set { this.SetValue(MultiViewColumnSourceProperty, value); }
        }

        public static readonly DependencyProperty MultiViewViewsSourceProperty =
            DependencyProperty.Register(nameof(MultiViewViewsSource), typeof(IEnumerable<MultiViewInfo>), typeof(TreeMulitiView), new UIPropertyMetadata());

        public IEnumerable<MultiViewInfo> MultiViewViewsSource
        {
            get { return (IEnumerable<MultiViewInfo>)this.GetValue(MultiViewViewsSourceProperty); }
            set { this.SetValue(MultiViewViewsSourceProperty, value); }
        }

        /// <summary>
        /// Registered by a string literal rather than nameof, so the literal must stay equal to the
        /// property name for bindings to resolve.
        /// </summary>
        public static readonly DependencyProperty OwnerModuleTokenProperty =
            DependencyProperty.Register("OwnerModuleToken", typeof(string), typeof(TreeMulitiView), new UIPropertyMetadata());

        public string OwnerModuleToken
        {
            get { return (string)this.GetValue(OwnerModuleTokenProperty); }
            set { this.SetValue(OwnerModuleTokenProperty, value); }
        }

        #endregion

        #region Event Process

        private void treeView_OnSelectedChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // For example, selecting a node makes GetSelectedValue's result the multi-view's
            // owner, so the multi-view follows the tree's current node; this step comes first so
            // later handlers see the updated state.
            this.multiView.ItemsSourceOwner = treeView.GetSelectedValue();

            // With no subscribers the event is null, so the check skips the call; the original
            // sender and arguments are passed on unchanged.
            if (this.OnTreeViewSelectedChanged != null)
                this.OnTreeViewSelectedChanged(sender, e);
        }

        public event EventHandler<TreeListNodeChangedEventArgs> OnTreeViewNodeChanged;

        private void treeView_OnNodeChanged(object sender, TreeListNodeChangedEventArgs e)
        {
            // Passes on the same sender and arguments, so subscribers receive exactly what the
            // tree reported.
            if (this.OnTreeViewNodeChanged != null)
                this.OnTreeViewNodeChanged(sender, e);
        }

        #endregion
    }
}
