/*
 * Wraps a ChromiumWebBrowser in a WPF user control and exposes both the browser and its URL as
 * dependency properties. Constructing the control initializes CEF, creates the browser and hooks
 * its frame-load event. Setting Address goes through a static change callback to the browser's own
 * Address. Request monitoring is opt-in: RegisterRequestMonitorHandler installs one
 * RequestMonitorHandler on the browser and swaps its callback on each call.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.Wpf;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>  
    /// CefWebBrowser.xaml 的交互逻辑  
    /// </summary>  
    public partial class CefWebBrowser : UserControl
    {
        /// <summary>
        /// Created lazily by the first RegisterRequestMonitorHandler call and reused after that.
        /// </summary>
        private RequestMonitorHandler _request;

        /// <summary>  
        /// Cef浏览器依赖属性  
        /// </summary>  
        public static readonly DependencyProperty ChromiumWebBrowserProperty = DependencyProperty.Register(
           "ChromiumWebBrowser", typeof(ChromiumWebBrowser), typeof(CefWebBrowser),
            new PropertyMetadata(null));

        /// <summary>  
        /// 当前网址依赖属性  
        /// </summary>  
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            "Address", typeof(string), typeof(CefWebBrowser),
            new PropertyMetadata("", AddressChangedCallback));

        /// <summary>  
        /// 构造函数  
        /// </summary>  
        public CefWebBrowser()
        {
            // CEF must be initialized before a ChromiumWebBrowser is created, so this runs first.
            // The browser then exists before InitializeComponent loads the markup.
            CefSettingsHelper.Init();
            Init();
            InitializeComponent();
        }

        /// <summary>  
        /// 当前浏览器  
        /// </summary>  
        public ChromiumWebBrowser ChromiumWebBrowser
        {
            get => (ChromiumWebBrowser)GetValue(ChromiumWebBrowserProperty);
            set => SetValue(ChromiumWebBrowserProperty, value);
        }

        /// <summary>  
        /// 浏览器地址  
        /// </summary>  
        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        /// <summary>  
        /// 浏览器地址修改  
        /// </summary>  
        /// <param name="d"></param>  
        /// <param name="e"></param>  
        private static void AddressChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                // A null new value throws here and is swallowed below, so the browser keeps its
                // previous address.
                var str = e.NewValue.ToString();
                if (d is CefWebBrowser web)
                {
                    web.UpdateAddress(str);
                }
            }
            catch (Exception )
            {
                // ignored  
            }
        }

        public void RegisterRequestMonitorHandler(Action<string, string, byte[]> action)
        {
            // Only the first call attaches a handler. Later calls replace its single action, so
            // one subscriber is kept at a time. ChromiumWebBrowser must already be set, which the
            // constructor ensures.
            if (_request == null)
            {
                _request = new RequestMonitorHandler();
                ChromiumWebBrowser.RequestHandler = _request;
            }
            _request.ResponseAction = action;
        }
        
        /// <summary>  
        /// 初始化  
        /// </summary>  
        private void Init()
        {
            //创建浏览器  
            this.ChromiumWebBrowser = new ChromiumWebBrowser();
            //注册事件  
            this.ChromiumWebBrowser.FrameLoadEnd += ChromiumWebBrowser_FrameLoadEnd;
        }

        private void ChromiumWebBrowser_FrameLoadEnd(object sender, FrameLoadEndEventArgs args)
        {
            try
            {
                // Only main-frame loads hide the page body's overflow, which removes its
                // scrollbars. Child frames are left as they are.
                if (args.Frame.IsMain)
                {
                    args.Browser.MainFrame.ExecuteJavaScriptAsync("document.body.style.overflow = 'hidden'", "about:blank", 0);
                }
            }
            catch
            {
                // ignored  
            }
        }

        /// <summary>  
        /// 更改浏览器地址  
        /// </summary>  
        /// <param name="address"></param>  
        private void UpdateAddress(string address)
        {
            this.ChromiumWebBrowser.Address = address;
        }
    }
}
