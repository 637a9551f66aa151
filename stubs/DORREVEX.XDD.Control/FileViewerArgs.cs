// 替身：厂商控件库 DORREVEX.XDD.Control 的文件查看参数与查看器接口。
using System;
using System.IO;
using System.Text;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 文件查看参数类型
    /// </summary>
    public enum FileViewerArgsType
    {
        Path,
        Stream,
        File
    }

    /// <summary>
    /// 文件查看器类型
    /// </summary>
    public enum FileViewerType
    {
        NoneView,
        FileViewerContainer,
        GisMap
    }

    /// <summary>
    /// 文件查看参数
    /// </summary>
    public interface IFileViewerArgs
    {
        FileViewerArgsType Type { get; }

        string Path { get; }
    }

    /// <summary>
    /// 文件查看参数：路径或流，以及可选的字符编码
    /// </summary>
    public class FileViewerArgs : IFileViewerArgs
    {
        public FileViewerArgsType Type { get; set; }

        public string Path { get; set; }

        public Stream Stream { get; set; }

        /// <summary>
        /// 字符编码，为null时由查看器决定
        /// </summary>
        public Encoding Encoding { get; set; }

        /// <summary>
        /// 参数所带的流，没有则为null
        /// </summary>
        internal static Stream StreamOf(IFileViewerArgs args)
        {
            var fileArgs = args as FileViewerArgs;
            return fileArgs == null ? null : fileArgs.Stream;
        }

        /// <summary>
        /// 从头读取流的全部字节，流保持打开
        /// </summary>
        internal static byte[] ReadAll(Stream stream)
        {
            if (stream.CanSeek)
            {
                stream.Position = 0;
            }
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            return buffer.ToArray();
        }
    }

    /// <summary>
    /// 文件查看器
    /// </summary>
    public interface IFileViewer
    {
        object OpenArgs { get; set; }

        FileViewerType ViewerType { get; }

        void Open(string path);

        void Open(Stream stream, string extension);

        void Open(byte[] buffer, string extension);

        void Open(IFileViewerArgs args);

        void Close();

        string GetSelectionString();

        void Copy();

        void SelectAll();

        bool IsSupport(string extension);
    }

    /// <summary>
    /// 文本查看器打开文件的参数：处理者读取Path，回填Context与IsSuccess
    /// </summary>
    public class TextViewerEventArgs : EventArgs
    {
        public string Path { get; set; }

        public string Context { get; set; }

        public bool IsSuccess { get; set; }
    }
}
