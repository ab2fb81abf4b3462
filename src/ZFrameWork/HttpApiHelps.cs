/*
 * Makes short random tokens: each of eight characters is drawn independently, through the shared
 * System.Random, from the 62 ASCII letters and digits.
 */
using System;

namespace ZFrameWork
{
    public static class HttpApiHelps
    {
        private const string Chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        /// <summary>
        /// 随机字符串: eight random letters and digits.
        /// </summary>
        public static string randomChars()
        {
            char[] result = new char[8];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Chars[Random.Shared.Next(Chars.Length)];
            }

            return new string(result);
        }
    }
}
