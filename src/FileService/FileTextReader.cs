using System;
using System.IO;
using System.Text;
using DORREVEX.DF.Domain;

namespace DORREVEX.DF.FileService
{
    /// <summary>
    /// 文件文本读取
    /// </summary>
    public class FileTextReader
    {
        /// <summary>
        /// 读取文件的文本：有字节顺序标记时按其编码，否则按系统默认代码页
        /// </summary>
        /// <param name="file">文件</param>
        /// <param name="isSuccess">是否读取成功</param>
        /// <returns>文件文本，失败时为空字符串</returns>
        public string ReadText(FileX file, out bool isSuccess)
        {
            try
            {
                using (var reader = new StreamReader(file.FullPath, Encoding.Default, true))
                {
                    var text = reader.ReadToEnd();
                    isSuccess = true;
                    return text;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                isSuccess = false;
                return string.Empty;
            }
        }
    }
}
