namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// GridViewDetailInfo
    /// </summary>
    public class GridViewDetailInfo
    {
        #region  public
        /// <summary>
        /// 标签
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 标签值
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 高亮显示的文本
        /// </summary> 
        public string HighlightText { get; set; }
        #endregion
    }
}
