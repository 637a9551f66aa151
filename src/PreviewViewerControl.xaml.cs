/*
 * Shows file previews driven by messages: the constructor registers for FileViewerMessage and
 * RemoveDeviceMessage with the default messenger. Each viewer message is routed by its behavior
 * flags: reopen the module's stored message, clear to an empty view, or store and open the new
 * one, optionally activating the module's layout panel first. When a new message replaces a
 * different stored one that held a stream, that old stream is closed. The control also supplies
 * text to the text viewer through a shared reader and handles copy, select-all and bookmark menu
 * actions against the viewer container.
 */
using DevExpress.Xpf.Docking;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using DORREVEX.DF.Domain;
using DORREVEX.DF.Domain.Messages;
using DORREVEX.DF.FileService;
using DORREVEX.DF.FoundationService.Localization;
using DORREVEX.XDD.Control;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// PreviewViewerControl.xaml 的逻辑交互
    /// </summary>
    public partial class PreviewViewerControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor and reused for every text-viewer open request.
        /// </summary>
        FileTextReader textReader;
        /// <summary>
        /// Guards the Loaded handler so the reset to the empty view happens only the first time,
        /// not on every reload.
        /// </summary>
        bool IsAlreadyLoad = false;
        void _DoFileViewerMessage(FileViewerMessage message)
        {
            //回显模块消息
            FileViewerMessage tempHistoryMessage = FileViewerManager.GetModuleMessage(message.ModuleToken);
            // This flag is checked first, so it wins over ChangeToNoneView. The incoming message
            // only supplies the module token; nothing is stored and no stream is released.
            if (message.Behavior.HasFlag(FileViewerMessageBehavior.OpenModuleLastMessage))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel))
                {
                    LayoutPanel vModuleLayoutPanel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);
                    if (vModuleLayoutPanel != null)
                    {
                        vModuleLayoutPanel.IsActive = true;
                    }
                }
                // Replaces the incoming message with the module's stored one, which is what
                // actually gets opened.
                message = FileViewerManager.GetModuleMessage(message.ModuleToken);
                this.fileViewerContainer.Open(message);
                return;
            }
            // Clears the container with an empty path and stores this message, so a later
            // OpenModuleLastMessage for the module reopens this empty state. The earlier message's
            // stream is not closed on this path.
            if (message.Behavior.HasFlag(FileViewerMessageBehavior.ChangeToNoneView))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel))
                {

                    LayoutPanel vModuleLayoutPanel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);
                    if (vModuleLayoutPanel != null)
                    {
                        vModuleLayoutPanel.IsActive = true;
                    }
                }
                fileViewerContainer.Open(string.Empty);
                fileViewerMultiContainer.ChangeToView(FileViewerType.NoneView);
                FileViewerManager.SetModuleMessage(message.ModuleToken, message);
                return;
            }
            if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel))
            {
                LayoutPanel vModuleLayoutPanel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);
                if (vModuleLayoutPanel != null)
                {
                    vModuleLayoutPanel.IsActive = true;
                }
            }
            // Stores the message before opening it, so it becomes the module's history entry.
            FileViewerManager.SetModuleMessage(message.ModuleToken, message);
            fileViewerContainer.Open(message);
            //清空最后一个消息的流
            if (message != tempHistoryMessage)
            {
                // Runs only when the stored message is a different object. If the same instance is
                // sent again, its stream is left open because the viewer is still reading it.
                if (tempHistoryMessage.Type == FileViewerArgsType.Stream && tempHistoryMessage.Stream != null)
                {
                    try
                    {
                        tempHistoryMessage.Stream.Close();
                        tempHistoryMessage.Stream.Dispose(); //为解锁
                    }
                    catch (Exception ex)
                    {
                        // Failures are logged rather than rethrown, so the newly opened preview is
                        // unaffected.
                        LogHelper.Error(DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_ShiFangWenJianYuLanLiuShiBai_04070"), ex);
                    }
                }
            }
        }
        public PreviewViewerControl()
        {
            InitializeComponent();
            textReader = new FileTextReader();

            Messenger.Default.Register<FileViewerMessage>(this, _DoFileViewerMessage);
            Messenger.Default.Register<RemoveDeviceMessage>(this, _DoRemoveDeviceMessage);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsAlreadyLoad)
            {
                return;
            }
            fileViewerMultiContainer.ChangeToView(FileViewerType.NoneView);
            IsAlreadyLoad = true;
        }
        /// <summary>
        /// Builds a file item from the requested path and reads it. On failure only IsSuccess is
        /// set to false, and Context keeps its previous value.
        /// </summary>
        private void TextViewer_OnOpen(object sender, TextViewerEventArgs e)
        {
            FileX vFile = new FileX();
            vFile.FullPath = e.Path;
            vFile.Name = string.Empty;
            vFile.Type = FileItemType.File;
            bool isOK = false;
            string fileContent = textReader.ReadText(vFile, out isOK);
            if (isOK)
            {
                e.IsSuccess = true;
                e.Context = fileContent;
                return;
            }
            e.IsSuccess = false;
        }
        private void _DoRemoveDeviceMessage(RemoveDeviceMessage d)
        {
            // Closes whatever preview is open when a device is removed.
            this.fileViewerContainer.Close();
        }

        private void m_copy_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            this.fileViewerContainer.Copy();
        }

        private void m_selectall_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            this.fileViewerContainer.SelectAll();
        }

        private void m_bookmark_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            // Without a registered bookmark callback the action does nothing.
            if (ViewControlGlobal.OnAddDataBookMark == null)
            {
                return;
            }
            // A plain string open argument is treated as the path and passed along with the
            // selected text.
            if (this.fileViewerContainer.OpenArgs is string)
            {
                string s = this.fileViewerContainer.GetSelectionString();

                string p = this.fileViewerContainer.OpenArgs.ToSafeString();
                ViewControlGlobal.OnAddDataBookMark(p,s);
                return;
            }
            // Open arguments of any other type produce no bookmark.
            if (!(this.fileViewerContainer.OpenArgs is IFileViewerArgs))
            {
                return;
            }
            IFileViewerArgs args = this.fileViewerContainer.OpenArgs as IFileViewerArgs;
            string tmpString;
            // For non-path arguments, such as streams, the bookmark gets a null path and only the
            // selected text.
            if (args.Type != FileViewerArgsType.Path)
            {
                tmpString = this.fileViewerContainer.GetSelectionString();
                ViewControlGlobal.OnAddDataBookMark(null, tmpString);
                return;
            }
            string context = this.fileViewerContainer.GetSelectionString();
            ViewControlGlobal.OnAddDataBookMark(args.Path, context);
        }
    }
}
