/*
 * Writes any object to a file with BinaryFormatter and reads it back, turning every exception into
 * false or default(T), which is null for reference types. Reading goes through a binder that
 * checks each type named in the stream before it is built; a refused type throws inside
 * Deserialize and so also ends as default(T).
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;

namespace CADViewer.Utils
{
    public class FileSerializer
    {
        // 序列化并保存到二进制文件的方法，写入失败时返回 false
        public static bool WriteToDatFile(string filePath, object obj)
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
                return true;
            }
            catch (Exception)
            {
                return false;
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
                // 只构造 T 所在程序集的类型，以及 mscorlib 中的值类型、字符串和泛型集合
                BinaryFormatter formatter = new BinaryFormatter { Binder = new DatFileBinder(typeof(T).Assembly) };
                // 打开文件流并读取序列化后的数据
                using (FileStream stream = new FileStream(filePath, FileMode.Open))
                {
                    return (T)formatter.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// Refuses every type that a file names outside the allowed set, so a replaced file cannot
        /// make the reader build other types.
        /// </summary>
        private sealed class DatFileBinder : SerializationBinder
        {
            private readonly Assembly _assembly;

            public DatFileBinder(Assembly assembly)
            {
                _assembly = assembly;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the name the stream gives; a type that cannot be loaded is refused in
                // the same way as a disallowed one.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("不允许读取的类型: " + typeName);
                }
                return type;
            }

            /// <summary>
            /// Arrays are judged by their element type, and generics by every type argument as well
            /// as by the generic type itself, recursively. Example: Dictionary&lt;string, int[]&gt;
            /// passes, since Dictionary lies in System.Collections.Generic of the core library,
            /// string is allowed and int[] reduces to the value type int.
            /// </summary>
            private bool IsAllowed(Type type)
            {
                if (type.IsArray) return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed)) return false;
                if (type.Assembly == _assembly) return true;
                return type.Assembly == typeof(object).Assembly &&
                    (type.IsValueType || type == typeof(string) || type.Namespace == "System.Collections.Generic");
            }
        }
    }
}
