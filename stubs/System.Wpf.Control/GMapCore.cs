// 替身：GMap 地图库的 GMap.Core 类型（坐标、访问模式、地图源）。此处无法取得瓦片，地图源只有名称。
using System.Collections.Generic;

namespace GMap.Core
{
    /// <summary>
    /// 经纬度坐标
    /// </summary>
    public struct PointLatLng
    {
        public PointLatLng(double lat, double lng)
        {
            Lat = lat;
            Lng = lng;
        }

        /// <summary>
        /// 纬度
        /// </summary>
        public double Lat { get; set; }

        /// <summary>
        /// 经度
        /// </summary>
        public double Lng { get; set; }
    }

    /// <summary>
    /// 瓦片访问模式
    /// </summary>
    public enum AccessMode
    {
        ServerAndCache
    }

    /// <summary>
    /// 瓦片管理
    /// </summary>
    public class GMapManager
    {
        /// <summary>
        /// 访问模式
        /// </summary>
        public AccessMode Mode { get; set; }
    }

    /// <summary>
    /// 地图源
    /// </summary>
    public class GMapProvider
    {
        public GMapProvider(string name)
        {
            Name = name;
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; private set; }
    }

    /// <summary>
    /// 可用的地图源
    /// </summary>
    public static class GMapProviders
    {
        /// <summary>
        /// 高德地图
        /// </summary>
        public static readonly GMapProvider AMap = new GMapProvider("AMap");

        /// <summary>
        /// 地图源列表
        /// </summary>
        public static readonly List<GMapProvider> List = new List<GMapProvider> { AMap };
    }
}
