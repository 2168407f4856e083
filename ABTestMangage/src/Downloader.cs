/*
 * Loads a JSON configuration from a URL and deserializes it into T. DownLoadConfigFromQny caches
 * the file at the given path: it downloads only when no file exists there, then always parses the
 * local copy and returns the object paired with a status message, or default and the exception
 * message on failure. ReadConfigFromQny fetches the body as a string on every call and returns
 * default after printing any error. Both go through WebClientPro so their timeouts reach the
 * underlying request.
 */
using Newtonsoft.Json;
using System;
using System.IO;

namespace ABTestMangage
{
	public class Downloader
    {
        public static Tuple<T, string> DownLoadConfigFromQny<T>(string url, string path) where T : new()
        {
            try
            {
                string directoryName = Path.GetDirectoryName(path);

                if (!File.Exists(path))
                {
                    // The target folder must exist before DownloadFile can write the file.
                    Directory.CreateDirectory(directoryName);
                    using (var wc = new WebClientPro(5000))
                    {
                        wc.Encoding = System.Text.Encoding.UTF8;
                        wc.Timeout = 5000;
                        wc.DownloadFile(new Uri(url), path);
                    }
                }

                string json = File.ReadAllText(path);

                var config = JsonConvert.DeserializeObject<T>(json);
                // Deserialization yields null when the JSON text is the literal null, so that case
                // is reported as a parse failure.
                if (config == null)
                {
                    return new Tuple<T, string>(default(T), "七牛云Json数据解析失败");
                }

                return new Tuple<T, string>(config, "七牛云Json数据解析成功");

            }
            catch (Exception ex)
            {
                // 失败时不返回空配置，调用方留空后可再次下载
                return new Tuple<T, string>(default(T), ex.Message);
            }
        }
    
        public static T ReadConfigFromQny<T>(string url) where T : new()
        {
            try
            {
                using (var wc = new WebClientPro(5000))
                {
                    wc.Encoding = System.Text.Encoding.UTF8;
                    // Overrides the constructor's 5000 ms; GetWebRequest reads Timeout when the
                    // request is built, so 3000 ms applies.
                    wc.Timeout = 3000;

                    string result = wc.DownloadString(new Uri(url));

                    return JsonConvert.DeserializeObject<T>(result);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
            }

            // Reached only after an exception.
            return default(T);
        }
    }
}
