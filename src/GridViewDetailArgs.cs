namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// GridViewDetailArgs
    /// </summary>
    public class GridViewDetailArgs
    {
        #region  public
        /// <summary>
        /// 字段
        /// </summary>
        public string Filed { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 高亮显示的文本
        /// </summary> 
        public string HighlightText { get; set; }
        #endregion
    }
}
