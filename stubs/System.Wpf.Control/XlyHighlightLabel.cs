// 替身：厂商基础控件库 System.Wpf.Control.XlyControls 的高亮文本控件 XlyHighlightLabel。
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace System.Wpf.Control.XlyControls
{
    /// <summary>
    /// 显示文本，并高亮其中每一处HighlightText
    /// </summary>
    public class XlyHighlightLabel : ContentControl
    {
        private readonly TextBlock _TextBlock = new TextBlock();

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(XlyHighlightLabel), new PropertyMetadata(null, OnTextChanged));

        public static readonly DependencyProperty HighlightTextProperty = DependencyProperty.Register("HighlightText", typeof(string), typeof(XlyHighlightLabel), new PropertyMetadata(null, OnTextChanged));

        public XlyHighlightLabel()
        {
            Content = _TextBlock;
        }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// 高亮显示的文本
        /// </summary>
        public string HighlightText
        {
            get { return (string)GetValue(HighlightTextProperty); }
            set { SetValue(HighlightTextProperty, value); }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var label = (XlyHighlightLabel)d;
            var text = label.Text ?? string.Empty;
            var highlight = label.HighlightText;
            var inlines = label._TextBlock.Inlines;
            inlines.Clear();
            var start = 0;
            while (!string.IsNullOrEmpty(highlight))
            {
                var index = text.IndexOf(highlight, start, StringComparison.OrdinalIgnoreCase);
                if (index < 0)
                {
                    break;
                }
                inlines.Add(new Run(text.Substring(start, index - start)));
                inlines.Add(new Run(text.Substring(index, highlight.Length)) { Background = Brushes.Yellow });
                start = index + highlight.Length;
            }
            inlines.Add(new Run(text.Substring(start)));
        }
    }
}
