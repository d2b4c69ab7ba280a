/*
 * Stores a serializable object under a PlayerPrefs key as Base64 text of its BinaryFormatter
 * bytes; Load reverses this and returns null when the key holds an empty or missing string, so
 * callers cast the result.
 */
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
        string encoded = System.Convert.ToBase64String(mStream.ToArray());
        PlayerPrefs.SetString(saveTag, encoded);
    }
    public static object Load(string saveTag)
    {
        string encoded = PlayerPrefs.GetString(saveTag);
        if (encoded == string.Empty)
        {
            return null;
        }
        MemoryStream mStream = new MemoryStream(System.Convert.FromBase64String(encoded));
        return binaryFormatter.Deserialize(mStream);
    }
}
