namespace DORREVEX.DF.Domain
{
    /// <summary>
    /// 文件项类型
    /// </summary>
    public enum FileItemType
    {
        /// <summary>
        /// 文件
        /// </summary>
        File
    }
}
