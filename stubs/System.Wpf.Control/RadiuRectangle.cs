// 替身：厂商基础控件库 System.Wpf.Control.GMap 的地图标记图形。
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Wpf.Control.GMap
{
    /// <summary>
    /// 缩放时可调整大小的标记
    /// </summary>
    public interface IResizeEnable
    {
        void Resize();
    }

    /// <summary>
    /// 圆角矩形标记，点击时回调其经纬度
    /// </summary>
    public class RadiuRectangle : Border
    {
        public RadiuRectangle()
        {
            Width = 20;
            Height = 30;
            CornerRadius = new CornerRadius(10, 10, 2, 2);
            Background = Brushes.Red;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 经度
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// 纬度
        /// </summary>
        public string Latitude { get; set; }

        /// <summary>
        /// 点击回调（经度，纬度）
        /// </summary>
        public Action<string, string> Clickd { get; set; }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            Clickd?.Invoke(Longitude, Latitude);
        }
    }
}
