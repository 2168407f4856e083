/*
 * Builds a signed request envelope: the constructor fills a 32-character random nonce, then the
 * current Unix time in whole seconds, then an uppercase MD5 hex signature over both plus
 * AppStartConfig.Current.AuthKey. The order matters because GetSign reads the two fields set just
 * before it.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace CADViewer.Common.Model
{
    public class LantanexRequestBaseModel
    {
        public LantanexRequestBaseModel()
        {
            noncestr = GetNoncestr();
            timestamp = GetTimeStamp();
            // Must run last; reassigning noncestr or timestamp afterwards leaves sign stale.
            sign = GetSign();
        }


        public string sign { get; set; }
        public string timestamp { get; set; }
        public string noncestr { get; set; }


        /// <summary>
        /// 获取TimeStamp
        /// </summary>
        /// <returns></returns>
        public string GetTimeStamp()
        {
            return Convert.ToInt64((System.DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        /// <summary>
        /// 获取随机字符串
        /// </summary>
        /// <returns></returns>
        public string GetNoncestr()
        {
            // A GUID with its dashes removed is already 32 hex digits, so Substring keeps all of
            // it.
            return Guid.NewGuid().ToString().Replace("-", "").Substring(0, 32);
        }
        /// 获取MD5加密值
        public string GetSign()
        {
            string str = "noncestr=" + noncestr + "&timestamp=" + timestamp + "&key=" + AppStartConfig.Current.AuthKey;
            return GetMD5WithString(str).ToUpper();
        }
        public string GetMD5WithString(string source)
        {
            MD5CryptoServiceProvider md5CryptoServiceProvider = new MD5CryptoServiceProvider();
            byte[] bytes = Encoding.UTF8.GetBytes(source);
            byte[] hash = md5CryptoServiceProvider.ComputeHash(bytes, 0, bytes.Length);
            md5CryptoServiceProvider.Clear();
            string hex = string.Empty;
            for (int i = 0; i < hash.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, e.g. 0x0A gives "a", padded to "0a".
                hex += Convert.ToString(hash[i], 16).PadLeft(2, '0');
            }

            hex = hex.PadLeft(32, '0');
            return hex;
        }
    }
}
