/*
 * Static text helpers: placeholder replacement in "{n}" strings, a check for a trailing Chinese
 * character, and parsers that turn comma-separated table values into vectors, colors and time
 * ranges. For empty input or an unexpected number of parts, the parsers return a fixed default of
 * ones, white or zeros. A part that isn't a number makes float.Parse throw.
 */
using UnityEngine;
using System.Text.RegularExpressions;



/// <summary>
/// 字符串帮助
/// </summary>
public class FString
{
    /// <summary>
    /// Shared separator for the vector and color parsers; SetTime builds its own.
    /// </summary>
    private static char[] split = new char[] { ',', };
    /// <summary>
    /// 格式化字符串,xxxxx{0}Value{1} ==> xxxxx10Value20
    /// </summary>
    /// <param name="formatValue">带{}的格式化字符串</param>
    /// <param name="formats">对应{}的值</param>
    /// <returns>返回的数值</returns>
    public static string Format(string formatValue, string[] formats)
    {
        if (string.IsNullOrEmpty(formatValue) || formats == null)
        {
            return formatValue;
        }

        string key = null;
        string value = null;
        // Each "{i}" is replaced in index order with plain string Replace, so "Lv{0}/{1}" with
        // ["3","10"] gives "Lv3/10". Text inserted for {0} that itself contains "{1}" is replaced
        // again on the next pass.
        for (int i = 0; i < formats.Length; i++)
        {
            key = "{" + i.ToString() + "}";
            value = formats[i];
            formatValue = formatValue.Replace(key, value);
        }

        return formatValue;
    }

    /// <summary>
    /// 格式化字符串,xxxxx{0}Value{1} ==> xxxxx10Value20
    /// </summary>
    /// <param name="formatValue">带{}的格式化字符串</param>
    /// <param name="formats">对应{}的值</param>
    /// <returns>返回的数值</returns>
    public static string Format(string formatValue, object[] formats)
    {
        if (string.IsNullOrEmpty(formatValue) || formats == null)
        {
            return formatValue;
        }

        string key = null;
        string value = null;
        for (int i = 0; i < formats.Length; i++)
        {
            key = "{" + i.ToString() + "}";
            // Each element is turned into text with ToString before the same replacement.
            value = formats[i].ToString();
            formatValue = formatValue.Replace(key, value);
        }

        return formatValue;
    }

    public static string Format(string formatValue, string format)
    {
        if (!formatValue.Contains("{") || !formatValue.Contains("}"))
        {
            return formatValue;
        }

        // The key is built from the single character after the first "{"; for example, "Need {0}
        // gold" gives "{0}", and every occurrence of that key is replaced.
        string key = "{" + formatValue.Substring (formatValue.IndexOf ("{") + 1, 1) + "}";

        return formatValue.Replace(key, format);
    }

    /// <summary>
    /// 检测字符串是否以中文结尾
    /// </summary>
    /// <param name="text">需要检测的字符串</param>
    /// <returns>以中文结尾返回true</returns>
    public static bool CheckStringChineseReg(string text)
    {
        bool inBoo = false;
        // Matches only if the string ends with one or more characters in U+4E00 to U+9FBB, so
        // "abc中" is true and "中abc" is false.
        if (Regex.IsMatch(text, "[\u4e00-\u9fbb]+$"))
        {
            inBoo = true;
        }
        return inBoo;
    }
    /// <summary>
    /// 解析 110,110,110 类似的数据快
    /// </summary>
    /// <param name="sVale"></param>
    /// <returns></returns>
    public static Vector3 GetVector(string sVale)
    {
        // The default (1,1,1) is returned for empty text, "0", or any part count other than two or
        // three; two parts such as "2,3" give (2,3,1).
        Vector3 v = new Vector3(1f, 1f, 1f);
        if (string.IsNullOrEmpty(sVale)||sVale=="0")
        {
            return v;
        }

        string[] sValeArray = sVale.Split(split);
        if(sValeArray == null)
        {
            return v;
        }

        if (sValeArray.Length == 2)
        {
            v.x = float.Parse(sValeArray[0]);
            v.y = float.Parse(sValeArray[1]);
            v.z = 1f;
        }
        else if(sValeArray.Length == 3)
        {
            v.x = float.Parse(sValeArray[0]);
            v.y = float.Parse(sValeArray[1]);
            v.z = float.Parse(sValeArray[2]);
        }

        return v;
    }

    public static Vector2 GetVector2(string sVale)
    {
        Vector2 v = new Vector2(1f, 1f);
        if (string.IsNullOrEmpty(sVale) || sVale == "0")
        {
            return v;
        }

        string[] sValeArray = sVale.Split(split);
        if (sValeArray == null)
        {
            return v;
        }

        if (sValeArray.Length == 2)
        {
            v.x = float.Parse(sValeArray[0]);
            v.y = float.Parse(sValeArray[1]);
        }

        return v;
    }

    public static Color GetColor(string sVale)
    {
        // Four parts in the range 0–255 are scaled to 0–1, so "255,0,0,255" gives opaque red; any
        // other part count keeps white.
        Color v = Color.white;
        if (string.IsNullOrEmpty(sVale) || sVale == "0")
        {
            return v;
        }

        string[] sValeArray = sVale.Split(split);
        if (sValeArray == null)
        {
            return v;
        }

        if (sValeArray.Length == 4)
        {
            v.r = float.Parse(sValeArray[0])/255;
            v.g = float.Parse(sValeArray[1])/255;
            v.b = float.Parse(sValeArray[2])/255;
            v.a = float.Parse(sValeArray[3])/255;
        }

        return v;
    }

    /// <summary>
    /// 设置区间时间段
    /// </summary>
    /// <param name="stime"></param>
    /// <param name="minTime"></param>
    /// <param name="maxTime"></param>
    public static void SetTime(string stime, out float minTime, out float maxTime)
    {
        minTime = 0;
        maxTime = 0;

        if (string.IsNullOrEmpty(stime))
        {
            return;
        }
        string[] tempList = stime.Split(new char [] { ',' });
        if (tempList == null || tempList.Length != 2)
        {
            return;
        }

        // "2,5" yields minTime 2 and maxTime 5; anything other than exactly two parts leaves both
        // at 0.
        minTime = float.Parse(tempList[0]);
        maxTime = float.Parse(tempList[1]);
    }
}
