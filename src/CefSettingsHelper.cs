/*
 * Configures CEF once for the process through one shared static CefSettings. Callers may add
 * command-line switches first. Init then applies fixed cookie, log, cache and GPU options and
 * initializes CEF. SetCefCookies writes into the global cookie manager after that.
 */
using CefSharp;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public  static  class CefSettingsHelper
    {
        private static readonly CefSettings _settings;//可以理解为将浏览器配置的属性设置封装起来  

        private static bool _isInit;

        static CefSettingsHelper()
        {
            _settings = new CefSettings();
            _isInit = false;
        }

        /// <summary>  
        /// 初始化Cef，根据系统开启Dpi，配置日志及缓存  
        /// </summary>  
        public static void Init()
        {
            if (!_isInit)
            {
                // Set before Cef.Initialize runs, so any later call skips the whole block, even if
                // initialization failed inside it.
                _isInit = true;
                //设置持久化会话Cookies
                _settings.PersistSessionCookies = true;
                //设置日志等级
                _settings.LogSeverity = LogSeverity.Error;
                //设置缓存路径
                _settings.CachePath ="cefbrowser/cache";
                AddCefCommandLineArgs("disable-gpu", "1");
                //根据系统配置,开启缩放,提高清晰度  
                Cef.EnableHighDPISupport();
                //初始化Cef  
                Cef.Initialize(_settings);
            }
        }

        /// <summary>  
        /// 添加命令行参数  
        /// </summary>  
        /// <param name="key">key值</param>  
        /// <param name="value">要添加的值</param>  
        public static void AddCefCommandLineArgs(string key, string value)
        {
            // Switches only reach CEF if they are added before Init, because Cef.Initialize reads
            // _settings at that point.
            _settings.CefCommandLineArgs.Add(key, value);
        }

        public static void SetCefCookies(string url, System.Net.Cookie cookie)
        {
            var manager = Cef.GetGlobalCookieManager();
            // Only Name and Value are copied across, and the returned task is not awaited.
            manager.SetCookieAsync(url, new CefSharp.Cookie { Name = cookie.Name, Value = cookie.Value });
        }
    }
}
