/*
 * Holds the inputs for highlighting a range in a file: the path, a start offset, a length and the
 * character encoding, each a plain property over its own backing field.
 */
using System.Text;

namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 包含文件高亮参数
    /// </summary>
    public class ParameterHighlightFilePath
    {
        private string _FilePath;

        /// <summary>
        /// 文件路径
        /// </summary>
        public string FilePath
        {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        private int _Offset;
        /// <summary>
        /// 文件偏移量
        /// </summary>
        public int Offset
        {
            get { return _Offset; }
            set { _Offset = value; }
        }

        private int _Length;
        /// <summary>
        /// 文件长度
        /// </summary>
        public int Length
        {
            get { return _Length; }
            set { _Length = value; }
        }

        private Encoding _Encoding;
        /// <summary>
        /// 文件字符编码
        /// </summary>
        public Encoding Encoding
        {
            get { return _Encoding; }
            set { _Encoding = value; }
        }


        /// <summary>
        /// Offset and Length start at -1 rather than 0, because 0 is a real start position and -1
        /// marks a range that has not been set; FilePath and Encoding stay null until assigned.
        /// </summary>
        public ParameterHighlightFilePath()
        {
            this.Offset = -1;
            this.Length = -1;
        }
    }
}
