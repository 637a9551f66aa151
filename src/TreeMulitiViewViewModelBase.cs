/*
 * Base view model holding the data that TreeMulitiView's dependency properties can bind to: tree
 * items, multi-view items, columns, views and the Case. Each setter stores its value and then
 * raises PropertyChanged every time, even when the new value equals the old one, so bound controls
 * refresh on each assignment. OnActivate is an empty virtual hook for derived view models.
 */
using System.Collections;
using System.Collections.Generic;
using DORREVEX.DF.Domain;
using System.Wpf.Control.XlyControls;
using DORREVEX.XDD.Control;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class TreeMulitiViewViewModelBase : XlyNavigationViewModelBase
    {
        private IEnumerable _TreeViewItemsSource;
        /// <summary>
        /// 获取或设置树型控件数据源
        /// </summary>
        public IEnumerable TreeViewItemsSource
        {
            get { return _TreeViewItemsSource; }
            set
            {
                _TreeViewItemsSource = value;
                OnPropertyChanged(nameof(TreeViewItemsSource));
            }
        }

        private IEnumerable _MultiViewItemsSource;
        /// <summary>
        /// 获取或设置多视图数据源
        /// </summary>
        public IEnumerable MultiViewItemsSource
        {
            get { return _MultiViewItemsSource; }
            set
            {
                _MultiViewItemsSource = value;
                OnPropertyChanged(nameof(MultiViewItemsSource));
            }
        }

        private IEnumerable<IGridViewColumn> _MultiViewColumnSource;
        /// <summary>
        /// 获取或设置多视图的列数据源
        /// </summary>
        public IEnumerable<IGridViewColumn> MultiViewColumnSource
        {
            get { return _MultiViewColumnSource; }
            set
            {
                _MultiViewColumnSource = value;
                // This string literal must match the property name exactly; if it differs, bound
                // controls stop receiving updates and no compile error occurs.
                OnPropertyChanged("MultiViewColumnSource");
            }
        }

        private IEnumerable<MultiViewInfo> _MultiViewViewsSource;
        /// <summary>
        /// 获取或设置多视图的视图数据源
        /// </summary>
        public IEnumerable<MultiViewInfo> MultiViewViewsSource
        {
            get { return _MultiViewViewsSource; }
            set
            {
                _MultiViewViewsSource = value;
                // Same literal-name rule as MultiViewColumnSource: a rename that misses this
                // string silently stops the notification.
                OnPropertyChanged("MultiViewViewsSource");
            }
        }

        private Case _Case;
        public Case Case
        {
            get
            {
                return _Case;
            }
            set
            {
                _Case = value;
                OnPropertyChanged(nameof(Case));
            }
        }

        /// <summary>
        /// Does nothing by default, so derived classes decide what activation means by overriding
        /// it.
        /// </summary>
        public virtual void OnActivate()
        {

        }
    }
}
