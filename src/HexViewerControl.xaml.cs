/*
 * A WPF user control that shows files in fileViewerContainer in response to FileViewerMessage
 * broadcasts on the MVVM Light default messenger, and closes the viewer on RemoveDeviceMessage.
 * Each message is handled by its behavior flags: reopen the module's stored last message, switch
 * to the empty view, or open the new message and record it as the module's last one through
 * FileViewerManager. When a different message replaces one that carried a stream, the old stream
 * is closed. A menu action passes the current selection and its location to
 * ViewControlGlobal.OnAddDataBookMark.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

using DevExpress.Xpf.Docking;
using DORREVEX.DF.FoundationService.Localization;
using DORREVEX.XDD.Control;
using DORREVEX.DF.PersistableService;
using DORREVEX.DF.Domain.Messages;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// HexViewerControl.xaml 的交互逻辑
    /// </summary>
    public partial class HexViewerControl : UserControl
    {
        /// <summary>
        /// Lets the Loaded handler reset the view only once, because WPF raises Loaded again each
        /// time the control is re-added to the visual tree.
        /// </summary>
        private bool IsAlreadyLoad = false;

        public HexViewerControl()
        {
            InitializeComponent();

            // The handler does not filter by module token, so every instance handles every
            // FileViewerMessage sent through the default messenger.
            Messenger.Default.Register<FileViewerMessage>(this, _DoFileViewerMessage);
            Messenger.Default.Register<RemoveDeviceMessage>(this, _DoRemDeviceFileViewer);
        }

        /// <summary>
        /// 处理文件查看器消息。
        /// </summary>
        /// <param name="message">文件查看器限定的封装消息。</param>
        private void _DoFileViewerMessage(FileViewerMessage message)
        {
            // Both lookups run before the new message is stored, so lastMessage is the module's
            // previous message, or the shared empty one.
            LayoutPanel layoutPanel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);

            FileViewerMessage lastMessage = FileViewerManager.GetModuleMessage(message.ModuleToken);

            // This flag is checked first and wins over ChangeToNoneView. The incoming message
            // supplies only its token and flags.
            if (message.Behavior.HasFlag(FileViewerMessageBehavior.OpenModuleLastMessage))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel) && null != layoutPanel)
                {
                    layoutPanel.IsActive = true;
                }

                // The stored message replaces the incoming one and nothing is stored. If the
                // module has no entry, the shared empty message is opened.
                message = FileViewerManager.GetModuleMessage(message.ModuleToken);
                fileViewerContainer.Open(message);
                return;
            }

            if (message.Behavior.HasFlag(FileViewerMessageBehavior.ChangeToNoneView))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel) && null != layoutPanel)
                {
                    layoutPanel.IsActive = true;
                }

                // The message is still stored, so a later OpenModuleLastMessage for this token
                // reopens it.
                fileViewerContainer.Open(string.Empty);
                fileViewerMultiContainer.ChangeToView(FileViewerType.NoneView);
                FileViewerManager.SetModuleMessage(message.ModuleToken, message);
                return;
            }

            // Storing before opening makes this message the module's last one.
            FileViewerManager.SetModuleMessage(message.ModuleToken, message);

            fileViewerContainer.Open(message);

            try
            {
                // This is a reference comparison. For example, if stream message A and then path
                // message B arrive for one token, A's stream is closed; if A is sent again, its
                // stream is kept. Any failure is logged and not rethrown.
                if (message != lastMessage && lastMessage.Type == FileViewerArgsType.Stream && lastMessage.Stream != null)
                {
                    //Stream在DevExpress.XtraepressEdit.Commands.SaveDocumentCommand.InternalExecute中使用之后并不会被释放。
                    //还是手动Close一下。
                    lastMessage.Stream.Close();
                    lastMessage.Stream.Dispose();
                    
                }
            }
            catch (Exception e)
            {
                // The error is logged under a localized text key and handling ends normally.
                System.LogHelper.Error(DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_ShiFangWenJianYuLanLiuShiBai_04066"), e);
            }

        }

        /// <summary>
        /// 处理控件加载时数据。
        /// </summary>
        /// <param name="sender">控件对象。</param>
        /// <param name="e">路由事件处理对象。</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAlreadyLoad)
            {
                return;
            }

            // The first load always starts on the empty view.
            fileViewerMultiContainer.ChangeToView(FileViewerType.NoneView);
        
            IsAlreadyLoad = true;
        }

        /// <summary>
        /// 处理点击添加标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_bookmark_OnClick(object sender, DORREVEX.XDD.Control.MenuActionInfoEventArgs e)
        {
            string SelectionInfo = null;
            string ViewInfo = null;
            IFileViewerArgs ofile=null;

            // Without a registered bookmark handler, the click does nothing.
            if (ViewControlGlobal.OnAddDataBookMark == null)
            {
                return;
            }

            // When the viewer was opened with a plain string, that string itself is passed as the
            // bookmark location.
            if (fileViewerContainer.OpenArgs is string)
            {
                SelectionInfo = fileViewerContainer.GetSelectionString();
                ViewInfo = fileViewerContainer.OpenArgs.ToSafeString();
                ViewControlGlobal.OnAddDataBookMark.Invoke(ViewInfo, SelectionInfo);
                return;
            }

            // Open arguments of any other type are ignored.
            if (fileViewerContainer.OpenArgs is IFileViewerArgs)
            {
                 ofile = fileViewerContainer.OpenArgs as IFileViewerArgs;
            }
            else
            {
                return;
            }

            // Path and file arguments have a path. Stream selections are bookmarked with a null
            // location.
            if (ofile.Type != FileViewerArgsType.Stream)
            {
                SelectionInfo = fileViewerContainer.GetSelectionString();
                string Path = ofile.Path;
                ViewControlGlobal.OnAddDataBookMark.Invoke(Path, SelectionInfo);
            }
            else
            {
                SelectionInfo = fileViewerContainer.GetSelectionString();
                ViewControlGlobal.OnAddDataBookMark.Invoke(null, SelectionInfo);
            }
            return;
            
        }
        private void _DoRemDeviceFileViewer(RemoveDeviceMessage d)
        {
            // Any RemoveDeviceMessage closes the viewer; the message contents are not read.
            fileViewerContainer.Close();
        }
    }
}
