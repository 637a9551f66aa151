// 替身：厂商基础控件库 System.Wpf.Control.XlyControls 的导航控件 XlyNavigation 与其配置。
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace System.Wpf.Control.XlyControls
{
    /// <summary>
    /// 导航配置
    /// </summary>
    public class XlyNavigationConfig
    {
        /// <summary>
        /// 视图类型
        /// </summary>
        public Type ViewType { get; set; }

        /// <summary>
        /// 导航Key
        /// </summary>
        public string NavigationKey { get; set; }

        /// <summary>
        /// 已创建的视图
        /// </summary>
        public FrameworkElement View { get; set; }

        /// <summary>
        /// 视图模型
        /// </summary>
        public object ViewModel { get; set; }
    }

    /// <summary>
    /// 导航视图模型基类
    /// </summary>
    public class XlyNavigationViewModelBase : ViewModelBase
    {
    }

    /// <summary>
    /// 导航控件：按导航Key创建并显示视图
    /// </summary>
    public class XlyNavigation : ContentControl
    {
        private readonly Dictionary<string, FrameworkElement> _Views = new Dictionary<string, FrameworkElement>();

        /// <summary>
        /// 导航配置集合
        /// </summary>
        public List<XlyNavigationConfig> NavigationConfigs { get; } = new List<XlyNavigationConfig>();

        /// <summary>
        /// 是否已为该Key创建视图
        /// </summary>
        public bool ContainsKey(string key)
        {
            return key != null && _Views.ContainsKey(key);
        }

        /// <summary>
        /// 创建配置的视图，保存在其导航Key下，然后回调viewCreated
        /// </summary>
        public void BuildConfig(XlyNavigationConfig config, Action<FrameworkElement> viewCreated, object viewModel)
        {
            var view = (FrameworkElement)Activator.CreateInstance(config.ViewType);
            config.View = view;
            config.ViewModel = viewModel;
            if (viewModel != null)
            {
                view.DataContext = viewModel;
            }
            _Views[config.NavigationKey] = view;
            viewCreated?.Invoke(view);
        }

        /// <summary>
        /// 显示该Key的视图
        /// </summary>
        public void NavigationTo(string key)
        {
            FrameworkElement view;
            if (key != null && _Views.TryGetValue(key, out view))
            {
                Content = view;
            }
        }

        /// <summary>
        /// 移除该Key的视图（不修改NavigationConfigs）
        /// </summary>
        public void RemoveConfig(string key)
        {
            FrameworkElement view;
            if (key == null || !_Views.TryGetValue(key, out view))
            {
                return;
            }
            _Views.Remove(key);
            if (Content == view)
            {
                Content = null;
            }
        }

        /// <summary>
        /// 清空全部配置与视图
        /// </summary>
        public void Clear()
        {
            NavigationConfigs.Clear();
            _Views.Clear();
            Content = null;
        }
    }
}
