using System;

namespace DORREVEX.DF.Domain
{
    /// <summary>
    /// 文件信息
    /// </summary>
    public class FileX
    {
        /// <summary>
        /// 文件全路径
        /// </summary>
        public string FullPath { get; set; }

        /// <summary>
        /// 文件名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 文件项类型
        /// </summary>
        public FileItemType Type { get; set; }

        /// <summary>
        /// 显示路径
        /// </summary>
        public string DisplayPath { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// 文件大小描述
        /// </summary>
        public string SizeDesc { get; set; }

        /// <summary>
        /// 创建时间，DateTime.MinValue表示未知
        /// </summary>
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// 修改时间，DateTime.MinValue表示未知
        /// </summary>
        public DateTime LastWriteDate { get; set; }
    }
}
