using System.Windows;

namespace DORREVEX.Presentation.Core
{
    /// <summary>
    /// 全局视图：承载视图的窗口
    /// </summary>
    public static class GlobalView
    {
        private static Style _CloseWindowStyle;

        /// <summary>
        /// 可关闭的窗口样式
        /// </summary>
        public static Style CloseWindowStyle
        {
            get
            {
                if (_CloseWindowStyle == null)
                {
                    _CloseWindowStyle = new Style(typeof(Window));
                    _CloseWindowStyle.Setters.Add(new Setter(Window.SizeToContentProperty, SizeToContent.WidthAndHeight));
                    _CloseWindowStyle.Setters.Add(new Setter(Window.ResizeModeProperty, ResizeMode.CanResizeWithGrip));
                }
                return _CloseWindowStyle;
            }
        }

        /// <summary>
        /// 创建显示视图的窗口
        /// </summary>
        /// <param name="view">视图</param>
        /// <param name="title">标题</param>
        /// <param name="name">窗口名称</param>
        /// <returns>窗口</returns>
        public static Window GetWindow(FrameworkElement view, string title, string name)
        {
            return new Window { Content = view, Title = title, Name = name };
        }
    }
}
