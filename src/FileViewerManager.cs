/*
 * Keeps per-module file viewer state for the whole process: the last message and the docking
 * layout panel for each module token, held in two public static dictionaries. Lookups never throw
 * on an unknown token. A message lookup falls back to a shared empty message, and a panel lookup
 * returns null. Setters ignore null or empty tokens and overwrite any entry already stored. Writes
 * lock on the dictionary itself, but reads take no lock.
 */
using DevExpress.Xpf.Docking;
using System.Collections.Generic;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 文件查看器管理窗口。（该类对象为静态）。
    /// </summary>
    public static class FileViewerManager
    {
        /// <summary>
        /// 获取或设置消息池。
        /// </summary>
        public static Dictionary<string, FileViewerMessage> MessagePool = new Dictionary<string, FileViewerMessage>();

        /// <summary>
        /// 获取或设置容器池。
        /// </summary>
        public static Dictionary<string, LayoutPanel> ContainerPool = new Dictionary<string, LayoutPanel>();

        /// <summary>
        /// 模块标识无效或未找到时返回的空消息。
        /// </summary>
        private static FileViewerMessage _NoneMessage;

        /// <summary>
        /// 获取模块消息。
        /// </summary>
        /// <param name="moduleToken">模块标识（由FileViewerMessage对象的ModuleToken属性构成）。</param>
        /// <returns>返回对应的文件查看器消息。</returns>
        public static FileViewerMessage GetModuleMessage(string moduleToken)
        {
            if (string.IsNullOrEmpty(moduleToken) || false == MessagePool.ContainsKey(moduleToken))
            {
                // The empty message is created once and the same instance is returned for every
                // null, empty or unknown token, so callers can read it without a null check, but
                // any change made to it is seen by every later missed lookup.
                return null == _NoneMessage ? _NoneMessage = new FileViewerMessage() : _NoneMessage;
            }

            return MessagePool[moduleToken];
        }

        /// <summary>
        /// 设置模块消息。
        /// </summary>
        /// <param name="moduleToken">模块标识（由FileViewerMessage对象的ModuleToken属性构成）。</param>
        /// <param name="message">文件查看器消息。</param>
        public static void SetModuleMessage(string moduleToken, FileViewerMessage message)
        {
            if (string.IsNullOrEmpty(moduleToken))
            {
                return;
            }

            lock (MessagePool)
            {
                // The indexer adds or replaces the entry; a null message can be stored, and
                // GetModuleMessage then returns that null instead of the empty message.
                MessagePool[moduleToken] = message;
            }
        }

        /// <summary>
        /// 获取模块布局面板。
        /// </summary>
        /// <param name="moduleToken">模块标识（由FileViewerMessage对象的ModuleToken属性构成）。</param>
        /// <returns>返回对应的模块布局面板。</returns>
        public static LayoutPanel GetModuleLayoutPanel(string moduleToken)
        {
            if (string.IsNullOrEmpty(moduleToken))
            {
                return null;
            }

            // Unlike GetModuleMessage, an unknown token yields null, so callers must check the
            // panel before use.
            if (ContainerPool.ContainsKey(moduleToken))
            {
                return ContainerPool[moduleToken];
            }

            return null;
        }

        /// <summary>
        /// 设置模块布局面板。
        /// </summary>
        /// <param name="moduleToken">模块标识（由FileViewerMessage对象的ModuleToken属性构成）。</param>
        /// <param name="layoutPanel">模块布局面板对象。</param>
        public static void SetModuelLayoutPanel(string moduleToken, LayoutPanel layoutPanel)
        {
            if (string.IsNullOrEmpty(moduleToken))
            {
                return;
            }

            lock (ContainerPool)
            {
                // Replaces any panel already kept for this token; a null panel can be stored.
                ContainerPool[moduleToken] = layoutPanel;
            }
        }
    }
}
