/*
 * Implements CefSharp's request handler so that text and JSON responses can be observed. For each
 * response, GetResourceResponseFilter decides by MIME type whether to create a
 * ResponseMonitorFilter and hands it OnResponse. OnResponse passes the URL, MIME type and bytes to
 * whatever ResponseAction is set at that moment. Most of the other callbacks return values that
 * leave navigation, resource loading and redirects to CEF's normal behavior.
 */
using System;
using CefSharp;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public class RequestMonitorHandler : IRequestHandler
    {
        private Action<string, string, byte[]> _responseAction;

        /// <summary>
        /// Null by default; OnResponse skips the invocation while it is unset.
        /// </summary>
        public Action<string, string, byte[]> ResponseAction
        {
            get
            {
                return _responseAction;
            }
            set
            {
                _responseAction = value;
            }
        }

        public bool GetAuthCredentials(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            // Returning false cancels authentication requests, so pages that ask for credentials
            // get no login.
            return false;
        }

        public IResponseFilter GetResourceResponseFilter(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            // Matches substrings in the lower-cased MIME type. So "text/html", "text/plain" and
            // "application/json" get a filter, while "image/png" returns null and is not
            // monitored.
            if (response.MimeType.ToLower().IndexOf("text") > -1 || response.MimeType.ToLower().IndexOf("json") > -1)
            {
                // The filter receives the request URL and MIME type now, plus OnResponse as its
                // callback.
                return new ResponseMonitorFilter(request.Url, response.MimeType, OnResponse);
            }
            return null;
        }

        public bool OnBeforeBrowse(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, bool isRedirect)
        {
            return false;
        }

        public CefReturnValue OnBeforeResourceLoad(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            return CefReturnValue.Continue;
        }

        public bool OnCertificateError(IWebBrowser browserControl, CefSharp.IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            // Disposing the callback without continuing and returning false means the request does
            // not proceed past the certificate error.
            callback.Dispose();
            return false;
        }

        public bool OnOpenUrlFromTab(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        public void OnPluginCrashed(IWebBrowser browserControl, CefSharp.IBrowser browser, string pluginPath)
        {
        }

        public bool OnProtocolExecution(IWebBrowser browserControl, CefSharp.IBrowser browser, string url)
        {
            return false;
        }

        public bool OnQuotaRequest(IWebBrowser browserControl, CefSharp.IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            return false;
        }

        public void OnRenderProcessTerminated(IWebBrowser browserControl, CefSharp.IBrowser browser, CefTerminationStatus status)
        {
        }

        public void OnRenderViewReady(IWebBrowser browserControl, CefSharp.IBrowser browser)
        {
        }

        public void OnResourceLoadComplete(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {
        }

        public void OnResourceRedirect(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, ref string newUrl)
        {
        }

        public bool OnResourceResponse(IWebBrowser browserControl, CefSharp.IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return false;
        }

        public RequestMonitorHandler()
        {
        }

        private void OnResponse(string url, string mimeType, byte[] data)
        {
            // Reads ResponseAction at call time, so an action replaced through
            // RegisterRequestMonitorHandler takes effect for later responses. A null action is
            // skipped.
            ResponseAction?.Invoke(url, mimeType, data);
        }
    }
}
