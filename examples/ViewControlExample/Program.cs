using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using DORREVEX.DF.Domain;
using DORREVEX.DF.Presentation.ViewControl;
using DORREVEX.XDD.Control;
using GalaSoft.MvvmLight.Messaging;

namespace ViewControlExample
{
    /// <summary>
    /// 示例宿主：在一个窗口的四个标签页中显示命令行给出的文件
    /// </summary>
    public static class Program
    {
        private const string ModuleToken = "ViewControlExample";

        [STAThread]
        public static void Main(string[] args)
        {
            var application = new Application();
            var tabPreviewView = new TabPreviewView();
            tabPreviewView.TabItemsSource = new ObservableCollection<TabPreviewViewInfo>
            {
                new TabPreviewViewInfo { Label = "详情", PreviewView = new DetailViewerControl() },
                new TabPreviewViewInfo { Label = "Hex", PreviewView = new HexViewerControl() },
                new TabPreviewViewInfo { Label = "预览", PreviewView = new PreviewViewerControl() },
                new TabPreviewViewInfo { Label = "文本", PreviewView = new TextViewerControl() }
            };

            ViewControlGlobal.OnAddDataBookMark = (path, text) => Console.WriteLine("{0}: {1}", path, text);

            var window = new Window { Title = "ViewControlExample", Width = 900, Height = 600, Content = tabPreviewView };
            // 视图都已加载后再发送消息，以免其Loaded把视图切回空视图
            window.ContentRendered += (s, e) =>
            {
                if (args.Length > 0)
                {
                    Open(args[0]);
                }
            };
            application.Run(window);
        }

        /// <summary>
        /// 发送文件的预览消息与文件查看消息
        /// </summary>
        /// <param name="path">文件路径</param>
        private static void Open(string path)
        {
            var info = new FileInfo(path);
            var fileX = new FileX
            {
                FullPath = info.FullName,
                Name = info.Name,
                Type = FileItemType.File,
                DisplayPath = info.FullName,
                DisplayName = info.Name,
                SizeDesc = info.Length + " B",
                CreationDate = info.CreationTime,
                LastWriteDate = info.LastWriteTime
            };

            Messenger.Default.Send(new TabPreviewViewMessage { Data = fileX, Type = ParameterType.FileX });
            Messenger.Default.Send(new FileViewerMessage
            {
                Type = FileViewerArgsType.Path,
                Path = info.FullName,
                DisplayPath = info.FullName,
                FileX = fileX,
                ModuleToken = ModuleToken
            });
        }
    }
}
