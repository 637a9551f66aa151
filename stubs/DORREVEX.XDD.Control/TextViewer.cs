// 替身：厂商控件库 DORREVEX.XDD.Control 的文本查看器与十六进制查看器。
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;

namespace DORREVEX.XDD.Control
{
    /// <summary>
    /// 只读文本框，查看器的共同部分
    /// </summary>
    public abstract class ReadOnlyTextView : TextBox
    {
        protected ReadOnlyTextView()
        {
            IsReadOnly = true;
            IsReadOnlyCaretVisible = true;
            FontFamily = new FontFamily("Consolas, Courier New");
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        /// <summary>
        /// 打开参数
        /// </summary>
        public object OpenArgs { get; set; }

        public FileViewerType ViewerType
        {
            get { return FileViewerType.FileViewerContainer; }
        }

        public string GetSelectionString()
        {
            return SelectedText;
        }

        public void Close()
        {
            Text = string.Empty;
            OpenArgs = null;
        }

        public bool IsSupport(string extension)
        {
            return true;
        }
    }

    /// <summary>
    /// 文本查看器：支持任何扩展名。未指定编码的路径交给OnOpen读取，指定了编码的路径或流由自身按该编码读取
    /// </summary>
    public class TextViewer : ReadOnlyTextView, IFileViewer
    {
        public TextViewer()
        {
            MenuActions = new List<MenuActionInfo>();
        }

        /// <summary>
        /// 右键菜单操作
        /// </summary>
        public List<MenuActionInfo> MenuActions { get; set; }

        /// <summary>
        /// 打开路径时触发，由处理者读取文本
        /// </summary>
        public event EventHandler<TextViewerEventArgs> OnOpen;

        public void Open(string path)
        {
            OpenArgs = path;
            OpenPath(path);
        }

        public void Open(Stream stream, string extension)
        {
            OpenArgs = stream;
            Text = Read(stream, Encoding.Default);
        }

        public void Open(byte[] buffer, string extension)
        {
            OpenArgs = buffer;
            Text = Encoding.Default.GetString(buffer);
        }

        public void Open(IFileViewerArgs args)
        {
            OpenArgs = args;
            var stream = FileViewerArgs.StreamOf(args);
            var encoding = args is FileViewerArgs ? ((FileViewerArgs)args).Encoding : null;
            if (stream != null)
            {
                Text = Read(stream, encoding ?? Encoding.Default);
            }
            else if (encoding != null)
            {
                try
                {
                    Text = File.ReadAllText(args.Path, encoding);
                }
                catch (IOException)
                {
                    Text = string.Empty;
                }
            }
            else
            {
                OpenPath(args.Path);
            }
        }

        private void OpenPath(string path)
        {
            var e = new TextViewerEventArgs { Path = path };
            OnOpen?.Invoke(this, e);
            Text = e.IsSuccess ? e.Context : string.Empty;
        }

        private static string Read(Stream stream, Encoding encoding)
        {
            var bytes = FileViewerArgs.ReadAll(stream);
            using (var reader = new StreamReader(new MemoryStream(bytes), encoding, true))
            {
                return reader.ReadToEnd();
            }
        }
    }

    /// <summary>
    /// 十六进制查看器：显示文件的字节
    /// </summary>
    internal class HexViewer : ReadOnlyTextView, IFileViewer
    {
        public void Open(string path)
        {
            OpenArgs = path;
            Text = Dump(ReadFile(path));
        }

        public void Open(Stream stream, string extension)
        {
            OpenArgs = stream;
            Text = Dump(FileViewerArgs.ReadAll(stream));
        }

        public void Open(byte[] buffer, string extension)
        {
            OpenArgs = buffer;
            Text = Dump(buffer);
        }

        public void Open(IFileViewerArgs args)
        {
            OpenArgs = args;
            var stream = FileViewerArgs.StreamOf(args);
            Text = Dump(stream != null ? FileViewerArgs.ReadAll(stream) : ReadFile(args.Path));
        }

        private static byte[] ReadFile(string path)
        {
            try
            {
                return File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                return new byte[0];
            }
        }

        /// <summary>
        /// 每行：偏移、16个字节的十六进制、可打印字符
        /// </summary>
        private static string Dump(byte[] bytes)
        {
            var text = new StringBuilder();
            for (var line = 0; line < bytes.Length; line += 16)
            {
                text.Append(line.ToString("X8")).Append("  ");
                var chars = new StringBuilder();
                for (var i = line; i < line + 16; i++)
                {
                    if (i < bytes.Length)
                    {
                        text.Append(bytes[i].ToString("X2")).Append(' ');
                        chars.Append(bytes[i] >= 0x20 && bytes[i] < 0x7F ? (char)bytes[i] : '.');
                    }
                    else
                    {
                        text.Append("   ");
                    }
                }
                text.Append(' ').Append(chars).AppendLine();
            }
            return text.ToString();
        }
    }
}
