/*
 * MultiView is a WPF user control that creates child views through module navigation and then
 * passes its own state on to them. Setting ViewsSource builds one navigation config per
 * MultiViewInfo. When a view is created, a callback copies the current items, columns, owners,
 * token and case into it and records it in _Views. Later changes to ItemsSource, IsDistinct,
 * ColumnsSource, ItemsSourceOwner, OwnerTreeView, OwnerMultiView and SetSyncSelected are forwarded
 * only to the recorded children that implement IViewControl. Values set before a view exists reach
 * it only through that creation callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using DORREVEX.DF.Domain;
using DORREVEX.XDD.Control;
using System.Linq;
using System.Wpf.Control;
using System.Wpf.Control.XlyControls;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// MultiView.xaml 的交互逻辑
    /// </summary>
    public partial class MultiView : BaseUserControl, IViewControl, IView
    {

        #region  数据项

        /// <summary>
        /// Filled only by the BuildConfig callback in the ViewsSource handler, and nothing here
        /// removes entries. Every broadcast walks this list, so a view that is not in it never
        /// receives later updates.
        /// </summary>
        private List<UIElement> _Views = new List<UIElement>();             //用来存储当前Multiview所控制的View集合
        private Case _Case;                                                 //根据树查询出来的传入的数据参数
        private object _ItemsSourceOwner;                                   //传入的数据参数对应所属的受害人信息，可能为空
        private TreeView _OwnerTreeView;                                    //所属的自动刷新树
        #endregion


        public MultiView()
        {
            InitializeComponent();
        }

        #region  扩展属性

        /// <summary>
        /// Only the selected row is cleared; _Views, the sources and the children's own selections
        /// are left as they are.
        /// </summary>
        public override void DeleteDatas()
        {
            this.CurrentSelectedValue = null;
        }


        /// <summary>
        /// 初始化事件
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// 获取MultiView下属的所有GridView
        /// </summary>
        /// <returns>GridView集合</returns>
        public List<GridView> GetGridViews()
        {
            List<GridView> views = new List<GridView>();
            // Only direct GridView children are returned, in creation order; GridViews inside a
            // nested MultiView are not collected.
            foreach (UIElement item in this._Views)
            {
                if (item is GridView)
                    views.Add(item as GridView);
            }
            return views;
        }

        public Case Case
        {
            get
            {
                return this._Case;
            }
            set
            {
                this._Case = value;
            }
        }

        public object ItemsSourceOwner
        {
            get
            {
                return this._ItemsSourceOwner;
            }
            set
            {
                this._ItemsSourceOwner = value;
                // Nested MultiView children are IViewControl too, so they receive the owner and
                // pass it on to their own children in turn.
                foreach (UIElement item in this._Views)
                {
                    if (!(item is IViewControl))
                        continue;
                    (item as IViewControl).ItemsSourceOwner = value;
                }
            }
        }

        public TreeView OwnerTreeView
        {
            get
            {
                return this._OwnerTreeView;
            }
            set
            {
                this._OwnerTreeView = value;
                foreach (UIElement item in this._Views)
                {
                    if (!(item is IViewControl))
                        continue;
                    (item as IViewControl).OwnerTreeView = value;
                }
            }
        }

        #endregion


        #region  公共依赖属性

        #region             是否去重

        public static readonly DependencyProperty IsDistinctProperty =
  DependencyProperty.Register("IsDistinct", typeof(bool), typeof(MultiView),
  new UIPropertyMetadata(false, new PropertyChangedCallback((o, e) =>
  {
      MultiView multiview = o as MultiView;
      // Toggling the flag re-applies the current ItemsSource, so the children switch between raw
      // and deduplicated rows at once.
      multiview.setItemsSource((bool)e.NewValue, multiview.ItemsSource);
  })));

        public bool IsDistinct
        {
            get { return (bool)this.GetValue(IsDistinctProperty); }
            set { this.SetValue(IsDistinctProperty, value); }
        }
        #endregion


        #region             数据源
        public static readonly DependencyProperty ItemsSourceProperty =
          DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(MultiView),
          new UIPropertyMetadata(
              null,
              new PropertyChangedCallback((o, e) =>
              {

                  IEnumerable newsource = e.NewValue as IEnumerable;
                  MultiView multiview = o as MultiView;
                  // The push only happens when at least one IViewControl child exists. A source
                  // assigned earlier reaches views through the creation callback instead.
                  foreach (UIElement item in multiview._Views)
                  {
                      if (!(item is IViewControl))
                          continue;
                      multiview.setItemsSource(multiview.IsDistinct, newsource);
                  }

              })));

        /// <summary>
        /// Nested MultiView children are skipped in both branches, so they never get ItemsSource or
        /// IsDistinct from here, only the source copied when they were created.
        /// </summary>
        private void setItemsSource(bool isDistint, IEnumerable itemsSource)
        {

            if (isDistint)
            {
                // Deduplication needs IEnumerable<object>. A source that fails this cast, such as
                // a List<int> (covariance covers reference types only), leaves the children
                // unchanged, because the branch returns without falling back to the raw push.
                IEnumerable<object> rows = itemsSource as IEnumerable<object>;
                if (rows != null)
                {
                    GridViewRowDataEqualityComparer equal = new GridViewRowDataEqualityComparer();
                    // Rows are compared using the current columns. Changing ColumnsSource later
                    // does not re-run deduplication, because that callback only forwards the
                    // columns.
                    equal.Columns = ColumnsSource;

                    // Distinct keeps the first row of each equal group in source order, e.g. rows
                    // A, B, A′ with A′ equal to A give A, B.
                    var newDatas = rows.Distinct(equal).ToList();
                    foreach (UIElement item in this._Views)
                    {
                        if (!(item is IViewControl))
                            continue;
                        if (item is MultiView)
                            continue;
                        (item as IViewControl).IsDistinct = isDistint;
                        (item as IViewControl).ItemsSource = DORREVEX.Presentation.Core.DFTreeNodeLogic.Single.GetNodeTypeListWithFirstNode(newDatas);
                    }
                }
                // Returning here also covers a failed cast, so in distinct mode the non-distinct
                // push below is never reached.
                return;
            }

            // In the raw path each child receives the untouched source and has its IsDistinct flag
            // forced off.
            foreach (UIElement item in this._Views)
            {
                if (!(item is IViewControl))
                    continue;
                if (item is MultiView)
                    continue;

                (item as IViewControl).ItemsSource = itemsSource;
                (item as IViewControl).IsDistinct = false;
            }
        }


        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }

        }

        #endregion


        #region             列集合源


        /// <summary>
        /// The property is registered as "ColumnsSource", the name bindings use. Unlike
        /// setItemsSource, this callback also reaches nested MultiView children.
        /// </summary>
        public static readonly DependencyProperty CloumnsSourceProperty =
           DependencyProperty.Register("ColumnsSource", typeof(IEnumerable<IGridViewColumn>), typeof(MultiView),
           new UIPropertyMetadata(
               null,
               new PropertyChangedCallback((o, e) =>
               {
                   MultiView multiview = o as MultiView;
                   IEnumerable<IGridViewColumn> columns = e.NewValue as IEnumerable<IGridViewColumn>;
                   foreach (UIElement item in multiview._Views)
                   {
                       if (!(item is IViewControl))
                           continue;
                       (item as IViewControl).ColumnsSource = columns;
                   }
               })));


        public IEnumerable<IGridViewColumn> ColumnsSource
        {
            get
            {
                return (IEnumerable<IGridViewColumn>)this.GetValue(CloumnsSourceProperty);
            }
            set
            {
                this.SetValue(CloumnsSourceProperty, value);
            }

        }

        #endregion


        #region             MultiView列表源

        public static readonly DependencyProperty ViewsSourceProperty =
           DependencyProperty.Register("ViewsSource", typeof(IEnumerable<MultiViewInfo>), typeof(MultiView),
           new UIPropertyMetadata(
               null,
               new PropertyChangedCallback((o, e) =>
               {
                   MultiView mv = o as MultiView;
                   IEnumerable<MultiViewInfo> viewInfos = e.NewValue as IEnumerable<MultiViewInfo>;
                   // A null value returns early, so clearing ViewsSource leaves the existing
                   // children in place.
                   if (viewInfos == null)
                       return;


                   foreach (var info in viewInfos)
                   {
                       System.Wpf.Control.XlyControls.XlyNavigationConfig config = new System.Wpf.Control.XlyControls.XlyNavigationConfig();
                       config.ViewType = info.ViewType;

                       // An info whose ModuleKey has no container is skipped silently, and no view
                       // is built for it.
                       ModuleContainer container = ModuleContainer.GetContainer(info.ModuleKey);
                       if (container == null)
                           continue;
                       // The generated key is written back into the info. Assigning the same infos
                       // again therefore finds the key below and builds nothing twice.
                       if (info.NavigationKey.IsNullOrEmptyOrWhiteSpace())
                           info.NavigationKey = Guid.NewGuid().ToSafeString();
                       // An existing key skips everything, including NavigationTo at the end of
                       // the loop, so the existing view is not navigated to again.
                       if (container.navigation.ContainsKey(info.NavigationKey))
                           continue;

                       config.NavigationKey = info.NavigationKey;
                       container.AddNavigationConfig(info.LinkedKey, config);

                       // The callback reads mv's properties when it runs, so it copies the values
                       // current at that moment, not those at assignment.
                       container.navigation.BuildConfig(config,
                           (FrameworkElement view) =>
                           {
                               if (config.View is IViewControl)
                               {
                                   IViewControl item_v = config.View as IViewControl;
                                   item_v.ItemsSource = mv.ItemsSource;
                                   item_v.ColumnsSource = mv.ColumnsSource;
                                   item_v.ItemsSourceOwner = mv.ItemsSourceOwner;
                                   item_v.OwnerTreeView = mv.OwnerTreeView;
                                   item_v.OwnerMultiView = mv;
                                   item_v.OwnerModuleToken = mv.OwnerModuleToken;
                               }
                               if (config.View is IView)
                               {
                                   (config.View as IView).Case = mv.Case;
                               }
                               // The view is added before the distinct re-push below, because
                               // setItemsSource only reaches views already in _Views.
                               mv._Views.Add((UIElement)config.View);
                               // With IsDistinct the source is pushed again, so the new view gets the
                               // same deduplicated data as its siblings.
                               if (mv.IsDistinct)
                                   mv.setItemsSource(true, mv.ItemsSource);
                               // ActionCreateView runs last, after the view has been wired and
                               // recorded.
                               if (info.ActionCreateView != null)
                               {
                                   info.ActionCreateView(config);
                               }
                           }
                           , null);

                       // Navigation happens only after the config has been registered and built
                       // under this key.
                       container.navigation.NavigationTo(info.NavigationKey);
                   }
               })));


        public IEnumerable<MultiViewInfo> ViewsSource
        {
            get
            {
                return (IEnumerable<MultiViewInfo>)this.GetValue(ViewsSourceProperty);
            }
            set
            {
                this.SetValue(ViewsSourceProperty, value);
            }

        }

        #endregion


        #region             拥有者MultiView
        public static readonly DependencyProperty OwnerMultiViewProperty =
             DependencyProperty.Register("OwnerMultiView", typeof(MultiView), typeof(MultiView),
             new UIPropertyMetadata(
                 null,
                 new PropertyChangedCallback((o, e) =>
                 {
                     // Children receive this control itself rather than e.NewValue, so each
                     // child's OwnerMultiView stays its direct parent.
                     MultiView multiView = o as MultiView;
                     foreach (UIElement item in multiView._Views)
                     {
                         if (!(item is IViewControl))
                             continue;
                         (item as IViewControl).OwnerMultiView = multiView;
                     }

                 })));

        public MultiView OwnerMultiView
        {
            get { return (MultiView)base.GetValue(OwnerMultiViewProperty); }
            set { base.SetValue(OwnerMultiViewProperty, value); }
        }
        #endregion

        #region             拥有者的当前模块Token密钥
        /// <summary>
        /// With no change callback, children get the token only in the creation callback; later
        /// changes are not forwarded.
        /// </summary>
        public static readonly DependencyProperty OwnerModuleTokenProperty =
           DependencyProperty.Register("OwnerModuleToken", typeof(string), typeof(MultiView),
           new UIPropertyMetadata(
               null, null));


        public string OwnerModuleToken
        {
            get { return (string)base.GetValue(OwnerModuleTokenProperty); }
            set { base.SetValue(OwnerModuleTokenProperty, value); }
        }
        #endregion
        #endregion

        #region  辅助属性


        /// <summary>
        /// Setting CurrentSelectedValue only stores the value locally; SetSyncSelected is the path
        /// that also updates the children.
        /// </summary>
        private object _CurrentRowValue;
        /// <summary>
        /// 当前的行数据对象
        /// </summary>
        public object CurrentSelectedValue
        {
            get
            {
                return this._CurrentRowValue;
            }
            set
            {
                this._CurrentRowValue = value;
            }
        }

        /// <summary>
        /// The object is stored locally and then forwarded to every IViewControl child, so nested
        /// MultiViews pass it further down the tree.
        /// </summary>
        public void SetSyncSelected(object obj)
        {
            this.CurrentSelectedValue = obj;
            foreach (UIElement item in this._Views)
            {
                if (!(item is IViewControl))
                    continue;
                (item as IViewControl).SetSyncSelected(obj);
            }
        }

        #endregion
    }
}
