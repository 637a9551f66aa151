// 替身：厂商控件库 DORREVEX.XDD.Control 的文件查看器容器、多视图容器与详情查看器。
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 文件查看器容器：用第一个支持该扩展名的查看器打开文件，没有则显示其十六进制字节
    /// </summary>
    [ContentProperty("Viewers")]
    public class FileViewerContainer : ContentControl
    {
        private readonly HexViewer _HexViewer = new HexViewer();

        public FileViewerContainer()
        {
            Viewers = new List<IFileViewer>();
            MenuActions = new List<MenuActionInfo>();
        }

        /// <summary>
        /// 查看器集合
        /// </summary>
        public List<IFileViewer> Viewers { get; private set; }

        /// <summary>
        /// 右键菜单操作
        /// </summary>
        public IEnumerable<MenuActionInfo> MenuActions { get; set; }

        /// <summary>
        /// 打开参数
        /// </summary>
        public object OpenArgs { get; set; }

        /// <summary>
        /// 包含此容器的多视图容器
        /// </summary>
        internal FileViewerMultiContainer MultiContainer { get; set; }

        public void Open(IFileViewerArgs args)
        {
            OpenArgs = args;
            if (args == null || (string.IsNullOrEmpty(args.Path) && FileViewerArgs.StreamOf(args) == null))
            {
                Show(null);
                return;
            }
            var viewer = FindViewer(args.Path);
            viewer.Open(args);
            Show(viewer);
        }

        public void Open(string path)
        {
            OpenArgs = path;
            if (string.IsNullOrEmpty(path))
            {
                Show(null);
                return;
            }
            var viewer = FindViewer(path);
            viewer.Open(path);
            Show(viewer);
        }

        public void Close()
        {
            var viewer = Content as IFileViewer;
            if (viewer != null)
            {
                viewer.Close();
            }
            OpenArgs = null;
            Content = null;
        }

        public void Copy()
        {
            (Content as IFileViewer)?.Copy();
        }

        public void SelectAll()
        {
            (Content as IFileViewer)?.SelectAll();
        }

        public string GetSelectionString()
        {
            var viewer = Content as IFileViewer;
            return viewer == null ? string.Empty : viewer.GetSelectionString();
        }

        private IFileViewer FindViewer(string path)
        {
            var extension = string.IsNullOrEmpty(path) ? string.Empty : Path.GetExtension(path);
            return Viewers.FirstOrDefault(v => v.IsSupport(extension)) ?? _HexViewer;
        }

        private void Show(IFileViewer viewer)
        {
            var element = viewer as FrameworkElement;
            Content = element;
            if (element == null)
            {
                return;
            }
            element.ContextMenu = MenuActionInfo.CreateContextMenu(GetMenuActions(viewer));
            MultiContainer?.ChangeToView(FileViewerType.FileViewerContainer);
        }

        /// <summary>
        /// 右键菜单：依次取查看器自己的、容器的、多视图容器的菜单操作，取第一个非空的
        /// </summary>
        private IEnumerable<MenuActionInfo> GetMenuActions(IFileViewer viewer)
        {
            var textViewer = viewer as TextViewer;
            if (textViewer != null && textViewer.MenuActions.Any())
            {
                return textViewer.MenuActions;
            }
            if (MenuActions != null && MenuActions.Any())
            {
                return MenuActions;
            }
            if (MultiContainer == null)
            {
                return null;
            }
            return MultiContainer.Children.OfType<MenuActionInfo>()
                .Concat(MultiContainer.Resources.Values.OfType<MenuActionInfo>());
        }
    }

    /// <summary>
    /// 多视图容器：按查看器类型显示其子视图
    /// </summary>
    [ContentProperty("Children")]
    public class FileViewerMultiContainer : ContentControl
    {
        public FileViewerMultiContainer()
        {
            Children = new ObservableCollection<object>();
            Children.CollectionChanged += Children_CollectionChanged;
        }

        /// <summary>
        /// 子视图与菜单操作
        /// </summary>
        public ObservableCollection<object> Children { get; private set; }

        /// <summary>
        /// 切换视图：FileViewerContainer显示其文件查看器容器，其它类型不显示
        /// </summary>
        public void ChangeToView(FileViewerType type)
        {
            Content = type == FileViewerType.FileViewerContainer ? Children.OfType<FileViewerContainer>().FirstOrDefault() : null;
        }

        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems == null)
            {
                return;
            }
            foreach (var container in e.NewItems.OfType<FileViewerContainer>())
            {
                container.MultiContainer = this;
            }
        }
    }

    /// <summary>
    /// 详情查看器：只读文本
    /// </summary>
    public class DetailViewer : ReadOnlyTextView
    {
        public DetailViewer()
        {
            MenuActionInfos = new List<MenuActionInfo>();
            TextWrapping = TextWrapping.Wrap;
        }

        /// <summary>
        /// 右键菜单操作
        /// </summary>
        public List<MenuActionInfo> MenuActionInfos { get; set; }

        /// <summary>
        /// 显示文本，打开参数为路径
        /// </summary>
        public void OpenFileX(string text, string path)
        {
            Text = text;
            OpenArgs = path;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ContextMenu = MenuActionInfo.CreateContextMenu(MenuActionInfos);
        }
    }
}
