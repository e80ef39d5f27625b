/*
 * Converts text to numbers and arrays, and numbers back to joined text, and compares values within
 * a tolerance or a range. The text parsers share one scheme: try the current culture with the
 * style from NumberStyle, then swap the decimal separator with RepSep1 or RepSep2 and try once
 * more. The to* methods return 0 when both tries fail, while the try* methods report failure
 * through their bool. StringToDouble and StringToDecimal call toDbl and toDec for each element.
 */
using System;
using System.Linq;
using System.Globalization;

namespace CConvertTo
{
    //==================================
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class App
    {
        //Эпсилон - ошибка сравнения
        public bool CompareDigit(double y, double x, double n) 
        {
            if (y <= x + n && y >= x - n)
                return true;
            return false;
        }

        public bool CompareDigitDistance(double x, double a, double b)
        {
            if (b > a)
            { 
                if (x <= b && x >= a)
                    return true;
            }
            else
            {
                if (x <= a && x >= b)
                    return true;
            }
            return false;
        }
        public string[] StringToArray(string strIds, char separator)
        {
            return strIds.Split(separator);
        }
        public string DoubleToString(double[] input, string separator)
        {
            // Each value is formatted by ToString under the current culture, so the decimal
            // separator in the output follows that culture.
            return string.Join(separator, Array.ConvertAll(input, i => i.ToString()));
        }
        public string DecimalToString(decimal[] input, string separator)
        {
            if (input == null)
                return "";
            return string.Join(separator, Array.ConvertAll(input, i => i.ToString()));
        }
        public double[] StringToDouble(string[] input)
        {
            double[] arr1 = new double[input.Length];
            // Entries that do not parse become 0 through toDbl, and an empty input returns null
            // rather than an empty array, so callers must check for null.
            for (int i = 0; i < input.Length; i++)
                arr1[i] = toDbl(input[i]);
            if (arr1.Length > 0)
                return arr1;
            else
                return null;
        }

        public decimal[] StringToDecimal(string[] input)
        {
            decimal[] arr1 = new decimal[input.Length];
            // Same as StringToDouble, using toDec for each entry.
            for (int i = 0; i < input.Length; i++)
                arr1[i] = toDec(input[i]);
            if (arr1.Length > 0)
                return arr1;
            else
                return null;
        }
        public bool ComparePoint(double x, double y, double n, double x1, double y1)
        {
            // The match area is a square, not a circle: (1.5, 0.5) matches (1, 1) with n = 0.5
            // although its distance is about 0.71.
            if (x <= x1 + n && x >= x1 - n && y <= y1 + n && y >= y1 - n)
                return true;
            return false;
        }
        public int toInt(object obj)
        {
            // Keeps a leading minus and the characters 0-9 up to a decimal separator, so "-12.7"
            // becomes -12.
            string result = "";
            int n = 0;
            string str = obj.ToString();
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '.' || str[i] == ',')
                    break;
                // A '-' is kept only while nothing has been kept yet, so "1-2" gives 12 and "--5"
                // gives -5; letters and spaces are dropped.
                if ((str[i] == '-' && result == "") || str[i] == '0' || str[i] == '1' || str[i] == '2' || str[i] == '3' || str[i] == '4' || str[i] == '5' || str[i] == '6' || str[i] == '7' || str[i] == '8' || str[i] == '9')
                    result = result + str[i];
            }
            // An empty or lone "-" result, or a value beyond the Int32 range, fails TryParse and
            // gives 0.
            if (Int32.TryParse(result, out n))
                return n;
            return 0;
        }
        public double toDbl(object obj)
        {
            string str = obj.ToString();
            // Tries the current culture first; on failure swaps the separator: a string containing
            // '.' gets ',' and any other gets '.', so "1.5" and "1,5" both parse whichever
            // separator the culture uses. A culture's digit group of '.' or ',' is not read.
            double n = 0;
            // Only the ordinary space character is removed, so "1 234.5" becomes "1234.5" before
            // either attempt.
            str = str.Replace(" ", "");
            if (double.TryParse(str, NumberStyle(NumberStyles.Float | NumberStyles.AllowThousands), null, out n))
                return n;
            else
            {
                // Under a culture with a decimal comma and no '.' group separator, "1.5" fails the
                // first attempt, becomes "1,5" here and parses as 1.5.
                if (str.IndexOf(".") >= 0)
                    str = RepSep1(str);
                else
                    str = RepSep2(str);
                if (double.TryParse(str, NumberStyle(NumberStyles.Float | NumberStyles.AllowThousands), null, out n))
                    return n;
            }

            // Text that parses in neither attempt also yields 0, so it cannot be told apart from
            // "0"; tryToDbl reports the difference.
            return 0;
        }
        public byte toByte(object obj)
        {
            // There is no fallback here: text that is not an integer from 0 to 255 makes
            // Byte.Parse throw.
            return Byte.Parse(obj.ToString());
        }
        public decimal toDec(object obj)
        {
            string str = obj.ToString();
            decimal n = 0;
            str = str.Replace(" ", "");
            // NumberStyles.Number allows no exponent, so "1e3" fails both attempts and gives 0,
            // while toDbl reads it as 1000.
            if (decimal.TryParse(str, NumberStyle(NumberStyles.Number), null, out n))
                return n;
            else
            {
                if (str.IndexOf(".") >= 0)
                    str = RepSep1(str);
                else
                    str = RepSep2(str);
                if (decimal.TryParse(str, NumberStyle(NumberStyles.Number), null, out n))
                    return n;
            }

            return 0;
        }
        public bool tryToDbl(string str, out double result)
        {
            // Unlike toDbl, spaces are not stripped; on failure the method returns false and
            // result is left at 0.
            result = 0;
            if (str == "" || str == null)
                return false;
            if (!double.TryParse(str, NumberStyle(NumberStyles.Float | NumberStyles.AllowThousands), null, out result))
            {
                if (str.IndexOf(".") >= 0)
                    str = RepSep1(str);
                else
                    str = RepSep2(str);
                if (!double.TryParse(str, NumberStyle(NumberStyles.Float | NumberStyles.AllowThousands), null, out result))
                    return false;
            }
            return true;
        }
        public bool tryToDec(string str, out decimal result)
        {
            result = 0;
            if (str == "" || str == null)
                return false;
            if (!decimal.TryParse(str, NumberStyle(NumberStyles.Number), null, out result))
            {
                if (str.IndexOf(".") >= 0)
                    str = RepSep1(str);
                else
                    str = RepSep2(str);
                if (!decimal.TryParse(str, NumberStyle(NumberStyles.Number), null, out result))
                    return false;
            }
            return true;
        }
        public bool toBool(string str)
        {
            bool result = false;
            // Quotes are removed first, so a quoted true reads as true; any other spelling, such
            // as "TRUE" or "yes", gives false.
            string text = str.Replace("\"", "");
            if (text == "True" || text == "true" || text == "1")
                result = true;
            if (text == "False" || text == "false" || text == "0")
                result = false;
            return result;
        }
        // Digit groups are read only where their separator cannot be taken for the decimal one.
        private NumberStyles NumberStyle(NumberStyles style)
        {
            string group = NumberFormatInfo.CurrentInfo.NumberGroupSeparator;
            // With ',' as the group separator, "1,234" fails the first try, has no '.', and
            // RepSep2 turns it into "1.234", which parses as 1.234.
            return group == "," || group == "." ? style & ~NumberStyles.AllowThousands : style;
        }
        public string RepSep1(string text)
        {
            return text.Replace(".", ",");
        }
        public string RepSep2(object text)
        {
            return text.ToString().Replace(",", ".");
        }
    }
}
