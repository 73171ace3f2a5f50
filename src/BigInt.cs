/*
 * Performs arithmetic on non-negative integers held as char arrays of decimal digits, most
 * significant first, and returns the results as decimal strings. Addition and subtraction walk
 * both arrays from the last digit with a carry or a borrow. Multiplication adds digit products
 * into an int array. Division is schoolbook long division built from repeated calls to Sub and
 * CompareTwoStringNum. CompareTwoStringNum ignores leading zeros, and its answer decides Sub's
 * sign, Div's early exits and each quotient digit.
 */
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 两个大数之间的运算
/// </summary>
public static class BigInt {
    //加法
    public static string Add(char[] num1, char[] num2) {
        int len1 = num1.Length;
        int len2 = num2.Length;
        // _add expects its first argument to be at least as long as its second, so the longer
        // array is passed first.
        if (len1 <= len2) {
            return _add(num2, num1);
        }

        return _add(num1, num2);
    }

    private static string _add(char[] num1, char[] num2) {
        int len1 = num1.Length;
        int len2 = num2.Length;

        StringBuilder stringBuilder = new StringBuilder();
        int carry = 0;
        len1--;
        len2--;

        while (len1 >= 0) {
            // Once the shorter number runs out, only the longer number's digit and the carry are
            // added; a sum is at most 9+9+1=19, so a carry of 1 is enough.
            int nValue = len2 >= 0 ? num1[len1] + num2[len2] - '0' - '0' + carry : num1[len1] - '0' + carry;
            carry = 0;

            if (nValue >= 10) {
                ++carry;
                nValue -= 10;
            }

            stringBuilder.Insert(0, nValue);
            len1--;
            len2--;
        }

        // A carry left after the top digit becomes a new leading digit, e.g. 95+7 gives 102.
        if (carry > 0) {
            stringBuilder.Insert(0, carry);
        }

        return stringBuilder.ToString();
    }

    //减法
    public static string Sub(char[] num1, char[] num2, ref bool isnegative) {
        isnegative = false;
        int r = CompareTwoStringNum(num1, num2);
        // Equal values give "0" at once; otherwise the larger value becomes the minuend and
        // isnegative records the swap.
        if (r == 0) {
            return "0";
        }
        else if (r < 0) {
            char[] temp = num1;
            num1 = num2;
            num2 = temp;
            isnegative = true;
        }

        return Sub(num1, num2);
    }

    /// <summary>
    /// Expects num1 to be at least num2 in value and in length. Zero digits are held back in
    /// pendingZero and written only when a nonzero digit arrives above them, so leading zeros are
    /// dropped: 1000-999 gives "1", and a zero result comes back as an empty string.
    /// </summary>
    public static string Sub(char[] num1, char[] num2) {
        StringBuilder stringBuilder = new StringBuilder();
        int borrow = 0, pendingZero = 0, nValue = 0;
        int len1 = num1.Length;
        int len2 = num2.Length;
        len1--;
        len2--;

        while (len1 >= 0) {
            nValue = len2 >= 0 ? num1[len1] - num2[len2] - borrow : num1[len1] - '0' - borrow;
            borrow = 0;

            if (nValue < 0) {
                nValue += 10;
                borrow = 1;
            }

            if (nValue == 0) {
                pendingZero++;
            }
            else {
                for (int i = 0; i < pendingZero; ++i) {
                    stringBuilder.Insert(0, 0);
                }

                pendingZero = 0;
                stringBuilder.Insert(0, nValue);
            }

            len1--;
            len2--;
        }

        return stringBuilder.ToString();
    }

    //乘法
    public static string Mut(char[] num1, char[] num2) {
        int len1 = num1.Length;
        int len2 = num2.Length;

        int i, j;
        int[] temp = new int[len1 + len2];

        for (i = len1 - 1; i >= 0; i--) {
            for (j = len2 - 1; j >= 0; j--) {
                // Digits i and j multiply into place i+j+1 of the len1+len2 array, and the tens
                // carry into place i+j; for 12*34 the array ends as 0,4,0,8.
                temp[i + j + 1] += (num1[i] - '0') * (num2[j] - '0');
                temp[i + j] += temp[i + j + 1] / 10;
                temp[i + j + 1] %= 10;
            }
        }

        //去零
        int p = 0;
        // Leading zeros are skipped but the last place is kept, so 12*34 prints "408" and a zero
        // product prints "0".
        while (p < len1 + len2 - 1 && temp[p] == 0) {
            p++;
        }

        StringBuilder result = new StringBuilder();
        for (i = p; i < len1 + len2; ++i) {
            result.Append(temp[i]);
        }

        return result.ToString();
    }

    //除以
    public static string Div(char[] num1, char[] num2) {
        if (num2.Length == 1 && num2[0] == '0') {
            Debug.LogError("除数不能为0");
            return "0";
        }

        int r = CompareTwoStringNum(num1, num2);
        if (r == 0) {
            return "1";
        }
        else if (r == -1) {
            return "0";
        }

        // temp holds the running remainder as a digit string. Once it has as many digits as the
        // divisor, each new digit is followed by repeated subtraction, and the count becomes the
        // next quotient digit. For 156/12, "15" gives 1 with remainder "3", then "36" gives 3 with
        // an empty remainder, so the result is "13".
        StringBuilder result = new StringBuilder();
        int carry = 0;
        string temp = "";
        //从高往低位
        for (int i = 0; i < num1.Length; i++) {
            if (i < num2.Length - 1) {
                temp += (num1[i] - '0').ToString();
            }
            else {
                temp += (num1[i] - '0').ToString();
                //做减法 判断temp需要减去几个divider
                while (CompareTwoStringNum(temp.ToCharArray(), num2) >= 0) {
                    temp = Sub(temp.ToCharArray(), num2);
                    ++carry;
                }

                // Zero quotient digits are appended only after a nonzero one, which keeps leading
                // zeros out of the result.
                if (carry > 0 || result.Length > 0) {
                    result.Append(carry);
                }

                carry = 0;
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// 比较两个大数哪个大
    /// -1 左边小 ， 0 相等， 1 左边大
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    /// <returns></returns>
    public static int CompareTwoStringNum(string num1, string num2) {
        return CompareTwoStringNum(num1.ToCharArray(), num2.ToCharArray());
    }

    /// <summary>
    /// Leading zeros are skipped first, then the longer significant part wins. Equal lengths are
    /// settled by the first differing digit character, and an empty array compares equal to zero.
    /// </summary>
    public static int CompareTwoStringNum(char[] num1, char[] num2) {
        int r = 0;

        int i = 0;
        int j = 0;
        while (i < num1.Length && num1[i] == '0') {
            i++;
        }

        while (j < num2.Length && num2[j] == '0') {
            j++;
        }

        if (num1.Length - i > num2.Length - j) {
            r = 1;
        }
        else if (num1.Length - i < num2.Length - j) {
            r = -1;
        }
        else {
            while (i < num1.Length && j < num2.Length) {
                if (num1[i] != num2[j]) {
                    r = num1[i] > num2[j] ? 1 : -1;
                    break;
                }

                i++;
                j++;
            }
        }

        return r;
    }
}
