using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using DORREVEX.DF.Domain;

namespace DORREVEX.DF.PersistableService
{
    /// <summary>
    /// 文件元数据（exiftool）
    /// </summary>
    public static class ExifManagerExtension
    {
        /// <summary>
        /// 以exiftool读取文件的元数据
        /// </summary>
        /// <param name="fileX">文件</param>
        /// <param name="workSpace">工作区，设置时exiftool在其中运行</param>
        /// <returns>exiftool的输出；文件或exiftool不存在时为空字符串</returns>
        public static string ShowExifToolGetInfos(FileX fileX, string workSpace)
        {
            if (fileX == null || !File.Exists(fileX.FullPath))
            {
                return string.Empty;
            }
            var startInfo = new ProcessStartInfo("exiftool", "\"" + fileX.FullPath + "\"")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            if (!string.IsNullOrEmpty(workSpace) && Directory.Exists(workSpace))
            {
                startInfo.WorkingDirectory = workSpace;
            }
            try
            {
                using (var process = Process.Start(startInfo))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return output.TrimEnd();
                }
            }
            catch (Win32Exception)
            {
                return string.Empty;
            }
        }
    }
}
