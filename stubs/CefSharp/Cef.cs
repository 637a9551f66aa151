// 替身：CefSharp 的接口、枚举、设置与全局对象。不是浏览器引擎：只保存设置与 Cookie，供 ChromiumWebBrowser 替身使用。
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace CefSharp
{
    public interface IWebBrowser
    {
    }

    public interface IAuthCallback
    {
    }

    public interface ISslInfo
    {
    }

    public interface IRequestCallback : IDisposable
    {
    }

    public enum CefErrorCode
    {
    }

    public enum WindowOpenDisposition
    {
    }

    public enum CefTerminationStatus
    {
    }

    public enum UrlRequestStatus
    {
    }

    public enum CefReturnValue
    {
        Continue
    }

    public enum FilterStatus
    {
        Done,
        Error
    }

    public enum LogSeverity
    {
        Error
    }

    /// <summary>
    /// 请求
    /// </summary>
    public interface IRequest
    {
        string Url { get; }
    }

    /// <summary>
    /// 响应
    /// </summary>
    public interface IResponse
    {
        string MimeType { get; }
    }

    /// <summary>
    /// 框架
    /// </summary>
    public interface IFrame
    {
        bool IsMain { get; }

        void ExecuteJavaScriptAsync(string code, string scriptUrl, int startLine);
    }

    /// <summary>
    /// 浏览器
    /// </summary>
    public interface IBrowser
    {
        IFrame MainFrame { get; }
    }

    /// <summary>
    /// 响应过滤器：逐块读入dataIn并写出到dataOut
    /// </summary>
    public interface IResponseFilter : IDisposable
    {
        bool InitFilter();

        FilterStatus Filter(Stream dataIn, out long dataInRead, Stream dataOut, out long dataOutWritten);
    }

    /// <summary>
    /// 请求处理器
    /// </summary>
    public interface IRequestHandler
    {
        /// <summary>
        /// 返回响应的过滤器，null表示不过滤
        /// </summary>
        IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request, IResponse response);
    }

    /// <summary>
    /// 框架加载完成参数
    /// </summary>
    public class FrameLoadEndEventArgs : EventArgs
    {
        public FrameLoadEndEventArgs(IBrowser browser, IFrame frame)
        {
            Browser = browser;
            Frame = frame;
        }

        public IBrowser Browser { get; private set; }

        public IFrame Frame { get; private set; }
    }

    /// <summary>
    /// 浏览器设置
    /// </summary>
    public class CefSettings
    {
        public CefSettings()
        {
            CefCommandLineArgs = new Dictionary<string, string>();
        }

        public bool PersistSessionCookies { get; set; }

        public LogSeverity LogSeverity { get; set; }

        public string CachePath { get; set; }

        public IDictionary<string, string> CefCommandLineArgs { get; private set; }
    }

    /// <summary>
    /// Cookie
    /// </summary>
    public class Cookie
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// Cookie管理：为URL设置的Cookie随发往该主机任一路径的请求发送
    /// </summary>
    public class CookieManager
    {
        internal CookieContainer Container { get; } = new CookieContainer();

        public Task<bool> SetCookieAsync(string url, Cookie cookie)
        {
            Container.Add(new Uri(url), new System.Net.Cookie(cookie.Name, cookie.Value, "/"));
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// 全局入口
    /// </summary>
    public static class Cef
    {
        private static readonly CookieManager _CookieManager = new CookieManager();

        /// <summary>
        /// 替身没有浏览器进程可启动，设置不需保存
        /// </summary>
        public static bool Initialize(CefSettings settings)
        {
            return true;
        }

        /// <summary>
        /// 替身没有渲染器，无需缩放
        /// </summary>
        public static void EnableHighDPISupport()
        {
        }

        public static CookieManager GetGlobalCookieManager()
        {
            return _CookieManager;
        }
    }
}
