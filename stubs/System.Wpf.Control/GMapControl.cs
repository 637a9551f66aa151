// 替身：GMap 地图库的 WPF 地图控件。不是地图渲染器：此处无法取得瓦片，控件只按 Web 墨卡托投影把标记画在其位置上。
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GMap.Core;

namespace GMap.WindowsPresentation
{
    /// <summary>
    /// 地图标记
    /// </summary>
    public class GMapMarker
    {
        public GMapMarker(PointLatLng position)
        {
            Position = position;
        }

        /// <summary>
        /// 标记位置
        /// </summary>
        public PointLatLng Position { get; set; }

        /// <summary>
        /// 标记图形
        /// </summary>
        public UIElement Shape { get; set; }

        /// <summary>
        /// 图形相对位置的偏移
        /// </summary>
        public Point Offset { get; set; }
    }

    /// <summary>
    /// 地图控件：以Position为中心、按Zoom投影并绘制Markers，滚轮缩放
    /// </summary>
    public class GMapControl : Canvas
    {
        private const double TileSize = 256;
        private PointLatLng _Position;
        private double _Zoom;
        private GMapProvider _MapProvider;
        private Point? _DragStart;

        /// <summary>
        /// Each control creates its own GMapManager, and nothing here reads its Mode; in GMap the
        /// manager is a shared instance whose access mode decides whether tiles come from the
        /// server or the cache.
        /// </summary>
        public GMapControl()
        {
            Background = Brushes.WhiteSmoke;
            ClipToBounds = true;
            Manager = new GMapManager();
            Markers = new ObservableCollection<GMapMarker>();
            Markers.CollectionChanged += (s, e) => Redraw();
            SizeChanged += (s, e) => Redraw();
        }

        /// <summary>
        /// 开始加载
        /// </summary>
        public event Action OnTileLoadStart;

        /// <summary>
        /// 加载完成，参数为耗时毫秒数
        /// </summary>
        public event Action<long> OnTileLoadComplete;

        /// <summary>
        /// 缩放级别已改变
        /// </summary>
        public event Action OnMapZoomChanged;

        /// <summary>
        /// 瓦片管理
        /// </summary>
        public GMapManager Manager { get; private set; }

        /// <summary>
        /// 标记集合
        /// </summary>
        public ObservableCollection<GMapMarker> Markers { get; private set; }

        /// <summary>
        /// 拖动地图的鼠标键
        /// </summary>
        public MouseButton DragButton { get; set; }

        /// <summary>
        /// 地图源
        /// </summary>
        public GMapProvider MapProvider
        {
            get { return _MapProvider; }
            set
            {
                _MapProvider = value;
                Redraw();
            }
        }

        /// <summary>
        /// 地图中心
        /// </summary>
        public PointLatLng Position
        {
            get { return _Position; }
            set
            {
                _Position = value;
                Redraw();
            }
        }

        /// <summary>
        /// 缩放级别
        /// </summary>
        public double Zoom
        {
            get { return _Zoom; }
            set
            {
                if (_Zoom == value)
                {
                    return;
                }
                _Zoom = value;
                Redraw();
                OnMapZoomChanged?.Invoke();
            }
        }

        /// <summary>
        /// 控件内的像素位置换算为经纬度
        /// </summary>
        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            var size = TileSize * Math.Pow(2, Zoom);
            var center = ToWorld(Position, size);
            var worldX = x - ActualWidth / 2 + center.X;
            var worldY = y - ActualHeight / 2 + center.Y;
            var lng = worldX / size * 360 - 180;
            var lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * worldY / size))) * 180 / Math.PI;
            return new PointLatLng(lat, lng);
        }

        private static Point ToWorld(PointLatLng point, double size)
        {
            var sinLat = Math.Sin(point.Lat * Math.PI / 180);
            var x = (point.Lng + 180) / 360 * size;
            var y = (0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI)) * size;
            return new Point(x, y);
        }

        private void Redraw()
        {
            // Both load events fire synchronously around every redraw, including marker and size
            // changes, and no tile is fetched; GMap raises them around its asynchronous tile
            // loading.
            OnTileLoadStart?.Invoke();
            var watch = Stopwatch.StartNew();
            Children.Clear();
            var size = TileSize * Math.Pow(2, Zoom);
            var center = ToWorld(Position, size);
            foreach (var marker in Markers)
            {
                if (marker.Shape == null)
                {
                    continue;
                }
                var point = ToWorld(marker.Position, size);
                SetLeft(marker.Shape, point.X - center.X + ActualWidth / 2 + marker.Offset.X);
                SetTop(marker.Shape, point.Y - center.Y + ActualHeight / 2 + marker.Offset.Y);
                Children.Add(marker.Shape);
            }
            OnTileLoadComplete?.Invoke(watch.ElapsedMilliseconds);
        }

        /// <summary>
        /// 滚轮每转一格，缩放级别增减1，不小于0
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            // Zoom has no upper bound here; GMap keeps Zoom between MinZoom and MaxZoom.
            Zoom = Math.Max(0, Zoom + Math.Sign(e.Delta));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.ChangedButton == DragButton)
            {
                _DragStart = e.GetPosition(this);
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.ChangedButton == DragButton)
            {
                _DragStart = null;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_DragStart == null)
            {
                return;
            }
            var point = e.GetPosition(this);
            var start = _DragStart.Value;
            _DragStart = point;
            // 拖动方向与中心移动方向相反
            Position = FromLocalToLatLng((int)(ActualWidth / 2 + start.X - point.X), (int)(ActualHeight / 2 + start.Y - point.Y));
        }
    }
}
