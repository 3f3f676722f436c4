/*
 * Shortens long texts, such as paths, for one console line.
 */
namespace MY
{
    public static class StringExt
    {
        /// <summary>
        /// Returns the string as it is when it fits in max characters, else its head and its tail
        /// joined by "..." in max characters.
        /// </summary>
        public static string HeadAndTail(this string s, int max)
        {
            if (s.Length <= max)
                return s;
            var head = (max - 3) / 2;
            return s[..head] + "..." + s[^(max - 3 - head)..];
        }
    }
}
