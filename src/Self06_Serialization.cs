using System;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;//BinaryFormatterに必要
using System.IO;

public class Self06_Serialization
{
    public static BinaryFormatter binaryFormatter = new BinaryFormatter();
    public static void Save(string saveTag, object obj)
    {
        MemoryStream mStream = new MemoryStream();
        binaryFormatter.Serialize(mStream, obj);//BinaryFormatterにデータを変換させる
        string path = System.Convert.ToBase64String(mStream.ToArray());
        PlayerPrefs.SetString(saveTag, path);
    }
    public static object Load(string saveTag)
    {
        string path = PlayerPrefs.GetString(saveTag);
        if (path == string.Empty)
        {
            return null;
        }
        MemoryStream mStream = new MemoryStream(System.Convert.FromBase64String(path));
        return binaryFormatter.Deserialize(mStream);
    }
}
