/*
 * Holds the string tokens that name the default module containers, such as the left navigation,
 * tree, grid, thumbnail list, conversation, the four file preview views, the report and the
 * registry. Each token is a static property with a public setter, so any code can replace a token
 * at run time, and readers then see the last value assigned.
 */
namespace DORREVEX.DF.Presentation.ViewControl
{
    /// <summary>
    /// 模块容器默认Token
    /// </summary>
    public static partial class ModuleContainerToken
    {   
        /// <summary>
        /// The static constructor runs once, before any token is first read, so every token has its
        /// default value unless code has assigned a new one.
        /// </summary>
        static ModuleContainerToken()
        {
            // Each default value equals its property's own name, for example GridView holds
            // "GridView".
            MainLeftNavigation = "MainLeftNavigation";
            TreeMulitiView = "TreeMulitiView";
            GridView = "GridView";
            FileXThumbnialViewer = "FileXThumbnialViewer";
            ConversationViewer = "ConversationViewer";
            FilePreview_Text = "FilePreview_Text";
            FilePreview_Hex = "FilePreview_Hex";
            FilePreview_Preview = "FilePreview_Preview";
            FilePreview_Detail = "FilePreview_Detail";
            Report = "Report";
            Registry = "Registry";
        }

        /// <summary>
        /// 左侧导航Token
        /// </summary>
        public static string MainLeftNavigation { get; set; }    

        /// <summary>
        /// 树形视图
        /// </summary>
        public static string TreeMulitiView { get; set; }   

        /// <summary>
        /// 表格视图
        /// </summary>
        public static string GridView { get; set; }          

        /// <summary>
        /// 带缩略内容文件显示列表视图
        /// </summary>
        public static string FileXThumbnialViewer { get; set; }     
         
     
        /// <summary>
        /// 对话视图
        /// </summary>
        public static string ConversationViewer { get; set; }    

        /// <summary>
        /// 文件预览——文本视图
        /// </summary>
        public static string FilePreview_Text { get; set; }  

        /// <summary>
        /// 文件预览——Hex视图
        /// </summary>
        public static string FilePreview_Hex { get; set; } 

        /// <summary>
        /// 文件预览——预览视图
        /// </summary>
        public static string FilePreview_Preview { get; set; }   

        /// <summary>
        /// 文件预览——详情视图
        /// </summary>
        public static string FilePreview_Detail { get; set; }    

        /// <summary>
        /// 报告视图
        /// </summary>
        public static string Report { get; set; }     

        /// <summary>
        /// 注册表视图
        /// </summary>
        public static string Registry { get; set; }   
    
       
    }
}
