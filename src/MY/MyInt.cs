/*
 * Parses an integer, returning the given default when the text is null or not numeric.
 */
using static MY.STRINGS;
using static MY.MyConsole;
using static System.Int32;

namespace My;

public class MyInt
{
    public static int StrToInt(string aString, int iDefault)
    {
        int result;

        if (TryParse(aString, out result))
            return result;

        return iDefault;
    }
}
