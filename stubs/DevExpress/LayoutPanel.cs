// 替身：DevExpress 停靠布局的 LayoutPanel。不引用 WPF 类型，使 FileViewerManager 无需 WPF 即可运行。
namespace DevExpress.Xpf.Docking
{
    /// <summary>
    /// 布局面板
    /// </summary>
    public class LayoutPanel
    {
        /// <summary>
        /// 是否为活动面板
        /// </summary>
        public bool IsActive { get; set; }
    }
}
