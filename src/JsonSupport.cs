/*
 * Serializes objects to JSON with LitJson and converts between that text and UTF-8 bytes, for
 * example for storing or sending.
 */
using UnityEngine;
using SA.Common.Pattern;
using LitJson;

public class JsonSupport
{
    public static byte[] GetByteFromObject(object obj)
    {
        var json = JsonMapper.ToJson(obj);
        return System.Text.Encoding.UTF8.GetBytes(json);
    }

    public static string GetStringFromByte(byte[] b)
    {
        return System.Text.Encoding.UTF8.GetString(b);
    }

    public static string ToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }
}
