using System.Diagnostics;

namespace System
{
    /// <summary>
    /// 日志
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// 记录错误信息与异常
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <param name="ex">异常</param>
        public static void Error(string message, Exception ex)
        {
            Trace.TraceError("{0}{1}{2}", message, Environment.NewLine, ex);
        }
    }
}
