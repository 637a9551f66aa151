/*
 * Shows text files in a viewer control whose content comes from file-viewer messages delivered
 * through the default messenger. Each incoming message is stored per module token in
 * FileViewerManager and opened in the viewer container. The current message is kept in a field so
 * that the encoding menu items can change its encoding and reopen it. When a new message replaces
 * an earlier stream message for the same module, the earlier stream is closed. A device-removal
 * message closes the viewer.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DORREVEX.DF.FileService;
using DORREVEX.DF.Domain;
using DORREVEX.XDD.Control;
using DORREVEX.DF.Domain.Messages;
using System.IO;
using DORREVEX.DF.FoundationService;
using DORREVEX.DF.FoundationService.Localization;
using DevExpress.Xpf.Docking;
using GalaSoft.MvvmLight.Messaging;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public partial class TextViewerControl : UserControl
    {
        /// <summary>
        /// Used by the open handler to turn a path into text.
        /// </summary>
        FileTextReader textReader = null;

        /// <summary>
        /// The message currently shown, which the encoding handlers edit and reopen; null until the
        /// first message arrives, so those handlers do nothing before then.
        /// </summary>
        FileViewerMessage _message;
        /// <summary>
        /// Set after the first Loaded event so the view is switched only once, since WPF can raise
        /// Loaded again when the control re-enters the visual tree.
        /// </summary>
        bool IsAlreadyLoad;

        public TextViewerControl()
        {
            InitializeComponent();
            textReader = new FileTextReader();

            // Both registrations use this control as the recipient, so it handles these messages
            // only while they remain registered.
            Messenger.Default.Register<FileViewerMessage>(this, _DoFileViewerMessage);
            Messenger.Default.Register<RemoveDeviceMessage>(this, DoRemoveDeviceMessage);
        }

        /// <summary>
        /// The behaviour flags choose one of three paths: reopen the module's stored message, clear
        /// the view, or show and store the new message.
        /// </summary>
        private void _DoFileViewerMessage(FileViewerMessage message)
        {
            _message = message;

            LayoutPanel panel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);
            // Read before SetModuleMessage below overwrites it, so the earlier message is still
            // available for its stream to be released.
            var lastmessage = FileViewerManager.GetModuleMessage(message.ModuleToken);

            if (message.Behavior.HasFlag(FileViewerMessageBehavior.OpenModuleLastMessage))
            {
                // Activating the panel needs both the flag and a panel registered for the token;
                // otherwise the message is still handled, just without focusing the panel.
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel) && panel != null)
                {
                    panel.IsActive = true;
                }

                // The stored last message is reopened in place of the incoming one, and the encoding
                // menu then edits the message on screen.
                _message = message = lastmessage;

                fileViewerContainer.Open(message);
                return;
            }

            if (message.Behavior.HasFlag(FileViewerMessageBehavior.ChangeToNoneView))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel) && panel != null)
                {
                    panel.IsActive = true;
                }

                // Opening an empty string blanks the viewer, yet the message is still stored as
                // the module's last message.
                fileViewerContainer.Open(string.Empty);
                fileViewerMultiContainer.ChangeToView(FileViewerType.FileViewerContainer);
                FileViewerManager.SetModuleMessage(message.ModuleToken, message);
                return;
            }

            FileViewerManager.SetModuleMessage(message.ModuleToken, message);
            fileViewerContainer.Open(message);

            // Compares references: re-sending the same message object must not close the stream it
            // is still being read from.
            if (message == lastmessage)
            {
                return;
            }

            // Only stream messages own a resource here; a path message needs no cleanup.
            if (lastmessage.Type == FileViewerArgsType.Stream)
            {

                if (lastmessage.Stream != null)
                {
                    try
                    {
                        lastmessage.Stream.Close();
                        lastmessage.Stream.Dispose();
                    }
                    catch (Exception ex)
                    {
                        // A failed close is logged rather than thrown, so the new content stays
                        // open.
                        LogHelper.Error(DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_ShiFangWenJianYuLanLiuShiBai_04075"), ex);
                    }
                }

            }
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (!IsAlreadyLoad)
            {
                fileViewerMultiContainer.ChangeToView(FileViewerType.FileViewerContainer);
            }
            IsAlreadyLoad = true;
        }

        void TextViewer_OnOpen(object sender, TextViewerEventArgs e)
        {
            bool isSuccess;
            FileX f = new FileX() { FullPath = e.Path, Name = string.Empty, Type = FileItemType.File };
            // isSuccess decides the outcome rather than the returned text.
            string text = textReader.ReadText(f, out isSuccess);

            if (!isSuccess)
            {
                // On failure Context is left unset and only the flag tells the caller the read
                // failed.
                e.IsSuccess = false;
                return;
            }
            e.Context = text;
            e.IsSuccess = true;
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

            // Bookmarking does nothing unless a handler has been assigned.
            if (ViewControlGlobal.OnAddDataBookMark != null)
            {
                if (this.fileViewerContainer.OpenArgs is IFileViewerArgs)
                {
                    var args = this.fileViewerContainer.OpenArgs as IFileViewerArgs;
                    if (args.Type == FileViewerArgsType.Path)
                    {
                        string text = this.fileViewerContainer.GetSelectionString();
                        ViewControlGlobal.OnAddDataBookMark(args.Path, text);
                    }
                    else
                    {
                        // Viewer args that are not path-based have no file path, so the bookmark
                        // gets a null path with the selected text.
                        string text = this.fileViewerContainer.GetSelectionString();
                        ViewControlGlobal.OnAddDataBookMark(null, text);
                    }

                }
                else if (this.fileViewerContainer.OpenArgs is string)
                {
                    string text = this.fileViewerContainer.GetSelectionString();
                    // A string OpenArgs is used as the path; after the clearing branch above it is
                    // the empty string.
                    string path = this.fileViewerContainer.OpenArgs.ToSafeString();

                    ViewControlGlobal.OnAddDataBookMark(path, text);
                }
            }
        }

        private void ASCII_Click(object sender, MenuActionInfoEventArgs e)
        {
            if (_message == null)
            {
                return;
            }
            // Changes the encoding on the shared message object and reopens it, so the text is
            // decoded again with the new encoding.
            _message.Encoding = Encoding.ASCII;
            fileViewerContainer.Open(_message);
        }

        private void UTF8_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            if (_message == null)
            {
                return;
            }
            _message.Encoding = Encoding.UTF8;
            this.fileViewerContainer.Open(_message);
        }

        private void Unicode_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            if (_message == null)
            {
                return;
            }
            _message.Encoding = Encoding.Unicode;
            this.fileViewerContainer.Open(_message);

        }

        private void Big5_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            if (_message == null)
            {
                return;
            }
            // Big5 and Gb2312 are looked up by name at call time, unlike the static encodings
            // above.
            _message.Encoding = Encoding.GetEncoding("Big5");
            this.fileViewerContainer.Open(_message);

        }

        private void Gb2312_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            if (_message == null)
            {
                return;
            }
            _message.Encoding = Encoding.GetEncoding("Gb2312");
            this.fileViewerContainer.Open(_message);
        }

        private void DoRemoveDeviceMessage(RemoveDeviceMessage d)
        {
            // Closes whatever the viewer has open when a device is removed, without changing the
            // stored module message.
            this.fileViewerContainer.Close();
        }
    }
}
