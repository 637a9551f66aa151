using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DORREVEX.DF.FoundationService.Localization
{
    /// <summary>
    /// 多语言文本，取自与程序集同目录的 Localization/Language.txt（每行 key=text）
    /// </summary>
    public static class Language
    {
        private static readonly Dictionary<string, string> _Texts = Load();

        /// <summary>
        /// 获取key对应的文本，没有时返回key本身
        /// </summary>
        /// <param name="key">文本的key</param>
        /// <returns>文本</returns>
        public static string Get(string key)
        {
            string text;
            return key != null && _Texts.TryGetValue(key, out text) ? text : key;
        }

        private static Dictionary<string, string> Load()
        {
            var texts = new Dictionary<string, string>();
            var path = Path.Combine(Path.GetDirectoryName(typeof(Language).Assembly.Location), "Localization", "Language.txt");
            if (!File.Exists(path))
            {
                return texts;
            }
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var index = line.IndexOf('=');
                if (index > 0)
                {
                    texts[line.Substring(0, index)] = line.Substring(index + 1);
                }
            }
            return texts;
        }
    }
}
