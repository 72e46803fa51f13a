/*
 * Static helpers: a breadth-first search for a named descendant of a GameObject, Unity random
 * numbers, round trips between an int and an encrypted Base64 string, rounding, placeholder
 * substitution in text, colour and density conversions, and the device id. Both DES methods build
 * their cipher through createDES, so a string only decrypts with the same key it was made with.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// 工具类
/// </summary>
public class Util
{
    //DES密钥,只为运行时数值不以明文留在内存中
    private static readonly byte[] DES_KEY = Encoding.ASCII.GetBytes("Tr4deG4m");

    /// <summary>
    /// 在parent的子孙中逐层查找名为name的对象
    /// </summary>
    public static GameObject Find(GameObject parent, string name)
    {
        // Searches one depth at a time, so a match nearer to parent wins over a deeper one with
        // the same name; parent itself is never compared.
        List<Transform> level = new List<Transform>();
        level.Add(parent.transform);
        while (level.Count > 0)
        {
            List<Transform> next = new List<Transform>();
            foreach (Transform t in level)
            {
                foreach (Transform child in t)
                {
                    if (child.name.Equals(name))
                    {
                        return child.gameObject;
                    }
                    next.Add(child);
                }
            }
            level = next;
        }
        // Reached only when no descendant has that name.
        return parent.transform.Find(name).gameObject;
    }

    /// <summary>
    /// 随机整数,不含max
    /// </summary>
    public static int getRandomInt(int min, int max)
    {
        // Unity's int Range excludes max, so (0, 3) gives 0, 1 or 2; the float overload below
        // includes both ends.
        return UnityEngine.Random.Range(min, max);
    }

    public static float getRandomFloat(float min, float max)
    {
        return UnityEngine.Random.Range(min, max);
    }

    /// <summary>
    /// 整数加密成Base64字符串
    /// </summary>
    public static string getEncryptDES_IntToString(int value)
    {
        // The int is encrypted as its decimal text: 123 is 3 bytes, which DES pads to one 8-byte
        // block, and Base64 writes that block as 12 characters.
        byte[] data = Encoding.UTF8.GetBytes(value.ToString());
        using (DES des = createDES())
        {
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(data, 0, data.Length));
        }
    }

    /// <summary>
    /// Base64字符串解密成整数
    /// </summary>
    public static int getDecryptDES_StringToInt(string value)
    {
        byte[] data = Convert.FromBase64String(value);
        using (DES des = createDES())
        {
            // Throws FormatException for text that is not Base64 or does not decrypt to an
            // integer, and CryptographicException when the padding does not check out.
            return int.Parse(Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(data, 0, data.Length)));
        }
    }

    private static DES createDES()
    {
        DES des = DES.Create();
        des.Key = DES_KEY;
        // DES takes an 8-byte key and an 8-byte IV; the same array serves as both, so equal ints
        // always give equal strings.
        des.IV = DES_KEY;
        return des;
    }

    /// <summary>
    /// 四舍五入取整
    /// </summary>
    public static int float_to_int(float f)
    {
        // AwayFromZero sends halves outward: 2.5 gives 3 and -2.5 gives -3, where the default
        // banker's rounding would give 2 and -2.
        return (int)Math.Round(f, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// 配置中的\n换成换行
    /// </summary>
    public static string encodeContent(string content)
    {
        // Turns the two characters backslash and n, as configured text holds them, into a real
        // line break.
        return content.Replace("\\n", "\n");
    }

    public static string encodeContentByPlayerParams(string content, int cash, int health, int debt, int storage, int deposit)
    {
        // storage fills the $CAPACITY$ token; tokens absent from content are left as they are.
        return content.Replace("$CASH$", cash.ToString()).Replace("$HEALTH$", health.ToString()).Replace("$DEBT$", debt.ToString())
            .Replace("$CAPACITY$", storage.ToString()).Replace("$DEPOSIT$", deposit.ToString());
    }

    public static string encodeShareUrl(string content, string url)
    {
        return content.Replace("$URL$", url);
    }

    public static string encodeShareScoreContentByPlayerParams(string content, string name, string reputation, int money, int health, int debt, int storage, int deposit)
    {
        return content.Replace("$NAME$", name).Replace("$REPUTATION$", reputation).Replace("$MONEY$", money.ToString()).Replace("$HEALTH$", health.ToString())
            .Replace("$DEBT$", debt.ToString()).Replace("$CAPACITY$", storage.ToString()).Replace("$DEPOSIT$", deposit.ToString());
    }

    /// <summary>
    /// 0-255的颜色值转Color
    /// </summary>
    public static Color ConvertColor(int r, int g, int b)
    {
        // Alpha stays 1; 255 maps to 1 and 128 to about 0.502.
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    public static float dip2px(float dip)
    {
        // Scales against a 160 dpi base: 10 at 320 dpi gives 20; Unity reports dpi 0 when it is
        // unknown, which makes every result 0.
        return dip * Screen.dpi / 160f;
    }

    public static string getDeviceID()
    {
        return AndroidInterface.DEVICE_ID;
    }
}
