using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace CADViewer.Utils
{
    public class FileSerializer
    {
        // 序列化并保存到二进制文件的方法
        public static void WriteToDatFile(string filePath, object obj)
        {
            try
            {
                // 创建二进制格式化器
                BinaryFormatter formatter = new BinaryFormatter();
                // 打开文件流并写入序列化后的数据
                using (FileStream stream = new FileStream(filePath, FileMode.Create))
                {
                    formatter.Serialize(stream, obj);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 从二进制文件中反序列化读取对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static T ReadFromDatFile<T>(string filePath) where T : new()
        {
            try
            {
                // 创建二进制格式化器
                BinaryFormatter formatter = new BinaryFormatter();
                // 打开文件流并读取序列化后的数据
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    T obj = (T)formatter.Deserialize(stream);
                    return obj;
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }
}
