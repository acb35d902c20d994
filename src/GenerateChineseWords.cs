/*
 * Supplies random display names for bots, either by picking a line from a bundled text resource or
 * by building a string of random GB2312 characters. The resource is read once and cached in a
 * static array for every later call.
 */
using System;
using UnityEngine;

public class GenerateChineseWords  {

    //生成机器人上百名随机名称
    private static string[] nickArray;

    //随机对象，所有调用共用
    private static System.Random random = new System.Random();

    /// <summary>
    /// 读取名称
    /// </summary>
    /// <returns></returns>
    public static string GetRandomNickName()
    {
        // The first call loads and splits the resource; later calls reuse the cached array.
        // Entries must be separated by CRLF, because a file with bare LF line ends is kept as a
        // single entry.
        if (nickArray == null)
        {
            TextAsset textAsset = Resources.Load("Text/AIPlayerName") as TextAsset;
            nickArray = textAsset.text.Split(new string[1] { "\r\n" }, StringSplitOptions.None);
        }
        // Next(n) returns 0 to n-1, so every index is valid.
        return nickArray[random.Next(nickArray.Length)];
    }


    /// <summary>
    /// 动态生成2~4位中文名称，一个汉字两个字节
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public static string GenerateChineseWord(int count)
    {
        string word = string.Empty;
        //获取编码对象
        System.Text.Encoding gb = System.Text.Encoding.GetEncoding("gb2312");
        //循环组合每个汉字
        for (int i = 0; i < count; i++)
        {
            //随机汉字的高位
            int highCode = random.Next(16, 56);
            // highCode comes from Next(16, 56), so it lies in 16..55. lowCode lies in 1..94, or in
            // 1..89 when highCode is 55.
            int lowCode;

            //如果高位已经为55了，则低位只能选择 1 到 90（防止出现乱字）
            if (highCode == 55)
            {
                lowCode = random.Next(1, 90);
            }
            else
            {
                lowCode = random.Next(1, 95);
            }

            //高位和低位+160为区位码，加160是为了在计算机中区分为ASCII码
            int c1 = highCode + 160;
            // Example: highCode 16 and lowCode 1 give the bytes 176 and 161, which the GB2312
            // encoding turns into one character. count characters are appended, so a count of 0
            // returns an empty string.
            int c2 = lowCode + 160;
            //组合成两个字节数组
            byte[] cs = new byte[] { (byte)c1, (byte)c2 };
            //拼接字符
            word += gb.GetString(cs);
        }

        return word;
    }
}
