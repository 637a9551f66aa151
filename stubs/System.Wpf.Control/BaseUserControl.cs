// 替身：厂商基础控件库 System.Wpf.Control 的 BaseUserControl、ViewModelBase 与 ControlExtension。
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace System.Wpf.Control
{
    /// <summary>
    /// 视图基类，模块清除时调用 DeleteDatas
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// 清除视图数据，由派生类重写
        /// </summary>
        public virtual void DeleteDatas()
        {
        }
    }

    /// <summary>
    /// 视图模型基类
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 通知属性已修改
        /// </summary>
        /// <param name="propertyName">属性名称</param>
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// 控件扩展方法
    /// </summary>
    public static class ControlExtension
    {
        /// <summary>
        /// 获取最近的指定类型的可视祖先，没有则返回null
        /// </summary>
        public static T GetAncestorByType<T>(DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
