/*
 * Shows a text summary of a file in an embedded detail view in response to messages from the
 * default messenger, and closes the view when a device removal message arrives. The last message
 * for each module token is kept in FileViewerManager, so a module can later show again what it
 * showed before. When a new message replaces a stream-based one, the old stream is closed. Context
 * menu handlers copy text, select all, or pass the selection and its source path to a global
 * bookmark callback.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using DORREVEX.DF.Domain;
using DORREVEX.XDD.Control;
using DevExpress.Xpf.Docking;
using GalaSoft.MvvmLight.Messaging;
using DORREVEX.DF.Domain.Messages;
using DORREVEX.DF.FoundationService.Localization;
using DORREVEX.DF.PersistableService;

namespace DORREVEX.DF.Presentation.ViewControl
{
    public partial class DetailViewerControl : UserControl
    {
        public DetailViewerControl()
        {
            InitializeComponent();

            // The registrations use this instance as the recipient, so both handlers run for every
            // message of these types sent on the default messenger.
            Messenger.Default.Register<FileViewerMessage>(this, _DoFileViewerMessage);

            Messenger.Default.Register<RemoveDeviceMessage>(this, _DoRemoveDeviceMessage);
        }

        private void _DoFileViewerMessage(FileViewerMessage message)
        {
            // Both lookups happen before the new message is stored, so lastMessage is the message
            // this module showed before and can be released at the end.
            LayoutPanel panel = FileViewerManager.GetModuleLayoutPanel(message.ModuleToken);
            FileViewerMessage lastMessage = FileViewerManager.GetModuleMessage(message.ModuleToken);

            // A reopen request only shows the stored message for the token again. It can activate
            // the module's panel first, adds no EXIF text, and returns without storing anything or
            // closing any stream.
            if (message.Behavior.HasFlag(FileViewerMessageBehavior.OpenModuleLastMessage))
            {
                if (message.Behavior.HasFlag(FileViewerMessageBehavior.ActiveModuleLayoutPanel)
                    && panel != null)
                {
                    panel.IsActive = true;
                }

                message = FileViewerManager.GetModuleMessage(message.ModuleToken);

                if (message.FileX != null)
                {
                    detailView.OpenFileX(OpenFileX(message.FileX), message.FileX.DisplayPath);
                }

                return;
            }

            // The message is stored before it is shown, so a later reopen request for this token
            // returns it.
            FileViewerManager.SetModuleMessage(message.ModuleToken, message);

            if (message.FileX == null)
            {
                detailView.OpenFileX(string.Empty, string.Empty);
            }
            else
            {
                string str = OpenFileX(message.FileX);

                // EXIF details go after the file summary on a new line, and only when the lookup
                // returns text.
                string exifInfos = ExifManagerExtension.ShowExifToolGetInfos(message.FileX, message.WorkSpace);

                if (!string.IsNullOrEmpty(exifInfos))
                {
                    str += Environment.NewLine + exifInfos;
                }

                detailView.OpenFileX(str, message.FileX.DisplayPath);
            }

            // This compares references, so sending the same message instance again does not close
            // the stream it still uses.
            if (message == lastMessage)
            {
                return;
            }

            // Only an earlier stream-type message with a stream attached has anything to release.
            // Path-based messages are left as they are.
            if (lastMessage.Type != FileViewerArgsType.Stream || lastMessage.Stream == null)
            {
                return;
            }

            try
            {
                lastMessage.Stream.Close();
                lastMessage.Stream.Dispose();
            }
            catch (Exception ex)
            {
                // A failure to release the old stream is logged and not rethrown, so the new
                // content stays on screen.
                LogHelper.Error(DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_ShiFangWenJianYuLanLiuShiBai_04056"), ex);
            }
        }

        /// <summary>
        /// 菜单复制方法
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">菜单操作参数</param>
        private void m_copy_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            detailView.Copy();
        }

        /// <summary>
        /// 菜单全选方法
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">菜单操作参数</param>
        private void m_selectall_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            detailView.SelectAll();
        }

        /// <summary>
        /// 添加书签菜单点击事件
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">菜单对象</param>
        private void m_bookmark_OnClick(object sender, MenuActionInfoEventArgs e)
        {
            string text = string.Empty;
            string path = string.Empty;

            if (ViewControlGlobal.OnAddDataBookMark == null)
            {
                return;
            }

            // The bookmark path depends on what the view was opened with. A string is used as the
            // path. A path-type viewer argument supplies its Path. Any other viewer argument
            // passes null. Any other kind of open argument adds no bookmark.
            if (detailView.OpenArgs is string)
            {
                var word = detailView.GetSelectionString();

                var clsPath = detailView.OpenArgs.ToSafeString();
                ViewControlGlobal.OnAddDataBookMark(clsPath, word);
            }
            else if (detailView.OpenArgs is IFileViewerArgs)
            {
                var args = detailView.OpenArgs as IFileViewerArgs;

                if (args.Type == FileViewerArgsType.Path)
                {
                    text = detailView.GetSelectionString();

                    path = args.Path;

                    ViewControlGlobal.OnAddDataBookMark(path, text);
                }
                else
                {
                    var word = detailView.GetSelectionString();

                    ViewControlGlobal.OnAddDataBookMark(null, word);
                }
            }
        }

        private string OpenFileX(FileX fileX)
        {
            string creationDate = string.Empty, lastWriteDate = string.Empty;

            // DateTime.MinValue is taken as an unknown date and shown as blank, not as the minimum
            // date.
            if (fileX.CreationDate != DateTime.MinValue)
            {
                creationDate = fileX.CreationDate.ToSafeString();
            }

            if (fileX.LastWriteDate != DateTime.MinValue)
            {
                lastWriteDate = fileX.LastWriteDate.ToSafeString();
            }

            // Returns one labelled line per field, each label from the localization resources. The
            // directory line always has an empty value, and the last two labels get no value.
            return DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianMingCheng_04057") + fileX.DisplayName + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianQuanCheng_04058") + fileX.DisplayPath + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianDaXiao_04059") + fileX.SizeDesc + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianMuLu_04060") + string.Empty + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_ChuangJianShiJian_04061") + creationDate + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_XiuGaiShiJian_04062") + lastWriteDate + Environment.NewLine +
                       DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianLeiXing_04063") + Environment.NewLine + DORREVEX.DF.FoundationService.Localization.Language.Get("LANGKEY_WenJianFenLei_04064");
        }

        private void _DoRemoveDeviceMessage(RemoveDeviceMessage d)
        {
            // Any device removal message closes the view, without checking which device it is
            // about.
            detailView.Close();
        }
    }
}
