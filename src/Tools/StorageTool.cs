/*
 * Saves and loads objects as BinaryFormatter files named after each object's ToString, in a folder
 * chosen by platform, and classifies the player's area. Loading installs a binder that admits only
 * types from T's assembly or a few core System namespaces and rejects delegates. GetLocalAreaType
 * checks a static country string first, then a country code.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Tools
{
    public class StorageTool
    {
        //目录路径
        static string cfg_BasePath
        {
            // A Windows player stores files under dataPath; every other platform uses
            // persistentDataPath.
            get { return Application.platform == RuntimePlatform.WindowsPlayer ? Application.dataPath : Application.persistentDataPath; }
        }

        //只允许存档自身程序集和基础集合类型
        sealed class LocalTypeBinder : SerializationBinder
        {
            readonly Assembly m_Allowed;
            public LocalTypeBinder(Type allowed) { m_Allowed = allowed.Assembly; }
            public override Type BindToType(string assemblyName, string typeName)
            {
                // A type name that can't be resolved is rejected rather than left for the
                // formatter.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || typeof(Delegate).IsAssignableFrom(type) || type.FullName == "System.DelegateSerializationHolder")
                    throw new SerializationException("Type not allowed: " + typeName);
                // Core-library types pass only from System, System.Collections or
                // System.Collections.Generic, e.g. Int32, List and Dictionary.
                bool core = type.Assembly == typeof(object).Assembly
                    && (type.Namespace == "System" || type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic");
                if (type.Assembly != m_Allowed && !core)
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }

        //读取
        public static void LoadClassFromLocal<T>(ref T model)
        {
            // The file name comes from model.ToString(), so an instance must already exist; a type
            // without its own ToString uses its full type name, and a null model throws.
            string path = cfg_BasePath + "/" + model.ToString() + ".data";
            // When no file exists, model is left unchanged.
            if (File.Exists(path))
            {
                //二进制解码
                BinaryFormatter bf = new BinaryFormatter();
                // Any type in the saved graph outside T's assembly and the core namespaces above
                // throws SerializationException during Deserialize.
                bf.Binder = new LocalTypeBinder(typeof(T));
                //二进制文件
                using (FileStream file = File.Open(path, FileMode.Open))
                {
                    //反序列化
                    model = (T)bf.Deserialize(file);
                    //关闭
                    file.Close();
                }
            }
        }

        //保存
        public static void SaveClassToLocal<T>(T model)
        {
            string path = cfg_BasePath + "/" + model.ToString() + ".data";
            if (File.Exists(path))
            {
                // The old file is deleted first, so a failing Serialize leaves a partly written
                // file or none.
                File.Delete(path);
            }

            using (FileStream file = File.Create(path))
            {
                //二进制编码
                BinaryFormatter bf = new BinaryFormatter();
                //序列化 
                bf.Serialize(file, model);
                //关闭流
                file.Close();
            }
        }
        public static string g_Country = string.Empty;
        //返回国家代码
        public static string CountryCode()
        {
            return string.Empty;
        }
        public static LocalAreaType GetLocalAreaType()
        {
            // A non-empty g_Country containing "中国" anywhere gives China, and any other non-empty
            // value gives Other.
            if (g_Country != string.Empty)
            {
                if (g_Country.Contains("中国"))
                {
                    return LocalAreaType.China;
                }
                else
                {
                    return LocalAreaType.Other;
                }

            }
            // With g_Country empty the result depends on CountryCode, which returns an empty
            // string, so this yields Other.
            if (CountryCode().Contains("CN"))
            {
                return LocalAreaType.China;
            }
            else
            {
                return LocalAreaType.Other;
            }
        }
    }
}
