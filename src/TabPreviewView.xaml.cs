/*
 * Shows one preview element at a time from a collection of tab descriptors, chosen by the list box
 * selection. Assigning TabItemsSource rebuilds the root panel with each descriptor's PreviewView,
 * all collapsed, and then sets an initial selection. The list box's SelectionChanged handler then
 * makes the selected view visible and collapses the rest. Filter is applied to the default
 * collection view of the current TabItemsSource. A TabPreviewViewMessage whose Data is a FileX,
 * received through the default messenger, resets that filter to accept every item.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DORREVEX.DF.PersistableService;
using DORREVEX.DF.Domain;
using System.Collections.ObjectModel;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// Interaction logic for TabPreviewView.xaml
    /// </summary>
    public partial class TabPreviewView : UserControl
    {
        #region property
        public static readonly DependencyProperty FilterProperty = DependencyProperty.Register("Filter", typeof(Predicate<Object>), typeof(TabPreviewView),
                                                                  new UIPropertyMetadata(null, (o, e) =>
                                                                  {
                                                                      TabPreviewView view = o as TabPreviewView;
                                                                      // The filter reaches only a collection that is
                                                                      // already assigned. The TabItemsSource callback does
                                                                      // not reapply it, so a collection assigned later
                                                                      // keeps its own view's filter.
                                                                      if (view.TabItemsSource == null) return;
                                                                      CollectionViewSource.GetDefaultView(view.TabItemsSource).Filter = e.NewValue as Predicate<object>;
                                                                  }));

        public Predicate<object> Filter
        {
            get { return (Predicate<object>)GetValue(FilterProperty); }
            set { SetValue(FilterProperty, value); }
        }

        public static readonly DependencyProperty TabItemsSourceProperty = DependencyProperty.Register("TabItemsSource",
                typeof(ObservableCollection<TabPreviewViewInfo>), typeof(TabPreviewView), new UIPropertyMetadata(null, (o, e) =>
                {
                    TabPreviewView view = o as TabPreviewView;
                    // Clearing first detaches the previous collection's elements. A WPF element
                    // can have only one parent, so adding an element this panel still holds would
                    // throw.
                    view.root.Children.Clear();
                    ObservableCollection<TabPreviewViewInfo> tabItems = e.NewValue as ObservableCollection<TabPreviewViewInfo>;
                    if (tabItems.IsInvalid<TabPreviewViewInfo>()) return;
                    foreach (TabPreviewViewInfo viewInfo in tabItems)
                    {
                        view.root.Children.Add(viewInfo.PreviewView);
                        viewInfo.PreviewView.Visibility = Visibility.Collapsed;
                    }
                    // Selecting the fourth tab, or the last one of a shorter list, fires the
                    // selection handler, which shows that tab.
                    view.lb.SelectedIndex = Math.Min(3, tabItems.Count - 1);
                }));

        public ObservableCollection<TabPreviewViewInfo> TabItemsSource
        {
            get { return (ObservableCollection<TabPreviewViewInfo>)GetValue(TabItemsSourceProperty); }
            set { SetValue(TabItemsSourceProperty, value); }
        }
        #endregion

        #region lifeTime

        public TabPreviewView()
        {
            InitializeComponent();
            Messenger.Default.Register<TabPreviewViewMessage>(this, _WhenPreviewChanged);
        }

        void _WhenPreviewChanged(TabPreviewViewMessage message)
        {
            if (message.Data is FileX)
            {
                // A new accept-all predicate goes through the Filter callback, so the default view
                // of the current TabItemsSource shows every item again. Data of any other type
                // leaves the filter unchanged.
                this.Filter = (o) => { return true; };
            }
        }

        #endregion

        #region event
        private void lb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With no selection, or with a selected value that is not a TabPreviewViewInfo,
            // selectedView is null and every preview is collapsed. For example, with three items
            // and the second selected, only the second view is visible.
            TabPreviewViewInfo selectedView = lb.SelectedValue as TabPreviewViewInfo;
            foreach (TabPreviewViewInfo viewInfo in this.TabItemsSource)
            {
                if (viewInfo != selectedView)
                    viewInfo.PreviewView.Visibility = Visibility.Collapsed;
                else
                    viewInfo.PreviewView.Visibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
