/*
 * Represents a signed game currency amount as a decimal digit string plus a separate sign flag, so
 * amounts can grow past the range of the built-in integer types. Strings and ints convert
 * implicitly into it. The arithmetic operators compare the two sign flags to choose an unsigned
 * BigInt addition or subtraction and then set the result's sign. The comparison operators decide
 * by sign first and only compare magnitudes through BigInt.CompareTwoStringNum when both signs
 * match. getShowLabel renders a short label with a unit suffix taken from the units config.
 */
using System;
using UnityEngine;

/// <summary>
/// 所有游戏货币数据的封装
/// </summary>
[Serializable]
public struct MoneyData
{
    /// <summary>
    /// Magnitude only, as decimal digits with no sign; the string conversion stores "0" when its
    /// input is not all digits.
    /// </summary>
    public string Value;
    /// <summary>
    /// Sign of the amount, kept apart from Value; the string "-0" produces true here with Value
    /// "0".
    /// </summary>
    public bool isnegative;

    /// <summary>
    /// Puts the minus back in front, so the output goes through the string conversion to the same
    /// value.
    /// </summary>
    public override string ToString()
    {
        if (!this.isnegative)
            return Value;
        return  "-" + Value;
    }

    /// <summary>
    /// The sign is added outside the formatter, which only ever sees the unsigned digits.
    /// </summary>
    public string getShowLabel()
    {
        return (isnegative ? "-" : "") + bigInteger2UnitFormat(Value);
    }
    /// <summary>
    /// Strips one leading '-' to set the sign, then requires the rest to be one or more digits with
    /// nothing else. Invalid input logs an error and gives "0" with the sign already chosen, so
    /// "-12a" becomes isnegative true and Value "0". Leading zeros are kept, so "007" stays "007".
    /// </summary>
    public static implicit operator MoneyData(string str)
    {
        MoneyData money;
        if (str.StartsWith("-", StringComparison.Ordinal))
        {

            money.isnegative = true;
            str = str.Substring(1);
            if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^\d+$"))
            {
                Debug.LogError("Error,数字不合法"+str);
                money.Value = "0";
                return money;
            }
            money.Value = str;
            return money;
            
        }
        money.isnegative = false;
        if (!System.Text.RegularExpressions.Regex.IsMatch(str, @"^\d+$"))
        {
            Debug.LogError("Error,数字不合法" + str);
            money.Value = "0";
            return money;
        }
        money.Value = str;
        return money;
    }


    public static implicit operator MoneyData(int n)
    {
        MoneyData money;
        // Zero converts to "0" with isnegative false.
        money.Value = Mathf.Abs(n).ToString();
        money.isnegative = n < 0;
        return money;
    }

    /// <summary>
    /// Values under four digits come back unchanged. Longer values keep the leading group of 1 to 3
    /// digits, a comma, the next three digits and a unit suffix from a config cell, and the
    /// remaining digits are dropped. For "1234567", vUniteCount goes 2 then 1, the leading group is
    /// "1", and the result is "1,234" plus the unit of cell 1. For "123456", vUniteCount goes 2, 1,
    /// then 0, giving "123,456" plus the unit of cell 0.
    /// </summary>
    private static string bigInteger2UnitFormat(string Value)
    {
        if (String.IsNullOrEmpty(Value))
            return "0";
        int vCount = Value.Length;
        if (vCount < 4)
            return Value;
        int vUniteCount = vCount / 3;
        if (vCount % 3 == 0)
        {
            vUniteCount--;
        }
        int vRemianCount = vCount - (vUniteCount * 3);
        if (vRemianCount<1000)
        {
            vUniteCount--;
        }
        string vRemain = Value.Substring(0, vRemianCount);
        string vTemp = Value.Substring(vRemianCount, 3);
        return vRemain + "," +vTemp+ Config.unitsConfig.getInstace().getCell(vUniteCount).unit;
    }

    #region 运算符重载
    /// <summary>
    /// Same signs add the magnitudes and keep that sign. Mixed signs subtract the negative
    /// operand's magnitude from the positive one's, and the flag BigInt.Sub sets through state
    /// becomes the sign. For example, -5 + 3 calls Sub("3","5").
    /// </summary>
    public static MoneyData operator +(MoneyData a, MoneyData b)
    {
        MoneyData result;
        if (a.isnegative && b.isnegative)
        {
            result = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = true;
        }
        else if (!a.isnegative && !b.isnegative)
        {
            result = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = false;
        }
        else if (a.isnegative && !b.isnegative)
        {
            bool state = false;
            result = BigInt.Sub(b.Value.ToCharArray(), a.Value.ToCharArray(), ref state);
            result.isnegative = state;
        }
        else
        {
            bool state = false;
            result = BigInt.Sub(a.Value.ToCharArray(), b.Value.ToCharArray(), ref state);
            result.isnegative = state;
        }

        return result;
    }

    /// <summary>
    /// Rewrites subtraction by sign: a - (-b) adds the magnitudes as positive, (-a) - b adds them
    /// as negative, and (-a) - (-b) becomes |b| - |a|. For example, -7 - -2 calls Sub("2","7").
    /// </summary>
    public static MoneyData operator -(MoneyData a, MoneyData b)
    {
        MoneyData result;
        if (!a.isnegative && b.isnegative)
        {
            result = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = false;
        }
        else if (!a.isnegative && !b.isnegative)
        {
            bool state = false;
            result = BigInt.Sub(a.Value.ToCharArray(), b.Value.ToCharArray(), ref state);
            result.isnegative = state;
        }
        else if (a.isnegative && b.isnegative)
        {
            bool state = false;
            result = BigInt.Sub(b.Value.ToCharArray(), a.Value.ToCharArray(), ref state);
            result.isnegative = state;
        }
        else
        {
            result = BigInt.Add(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = true;
        }
        return result;
    }

    /// <summary>
    /// BigInt.Mut gives the magnitude. The result is negative exactly when one operand is negative,
    /// even if the product is zero.
    /// </summary>
    public static MoneyData operator *(MoneyData a, MoneyData b)
    {
        MoneyData result = BigInt.Mut(a.Value.ToCharArray(), b.Value.ToCharArray());
        if (a.isnegative && b.isnegative || !(a.isnegative) && !(b.isnegative))
        {
            result = BigInt.Mut(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = false;
        }
        else
        {
            result.isnegative = true;
        }
               
        return result;
    }

    /// <summary>
    /// Uses the same sign rule as multiplication, applied to the magnitude BigInt.Div returns.
    /// </summary>
    public static MoneyData operator /(MoneyData a, MoneyData b)
    {
        MoneyData result = BigInt.Div(a.Value.ToCharArray(), b.Value.ToCharArray());

        if (a.isnegative && b.isnegative || !(a.isnegative) && !(b.isnegative))
        {
            result = BigInt.Div(a.Value.ToCharArray(), b.Value.ToCharArray());
            result.isnegative = false;
        }
        else
        {
            result.isnegative = true;
        }


        return result;
    }

    /// <summary>
    /// Fixed point with six decimals keeps the float out of the digit arithmetic. For 1500 * 0.5:
    /// "500000.0" is cut to "500000", 1500 * 500000 = 750000000, and dropping the last six digits
    /// leaves "750". Digits beyond the sixth decimal are lost by truncation, so a product below 1
    /// is 0.
    /// </summary>
    public static MoneyData operator *(MoneyData a, float b)//防止float转char[],丢失精确度
    {
        // F1 with the invariant culture always writes '.' as the separator whatever the device
        // locale, so the IndexOf below finds it.
        string scaledText = (b * 1000000f).ToString("F1", System.Globalization.CultureInfo.InvariantCulture);
        int index = scaledText.IndexOf(".");
        if (index != -1)
            scaledText = scaledText.Substring(0, index);
        MoneyData aa = scaledText;
        MoneyData product = a * aa;
        string digits = product.Value;
        aa = digits.Length > 6 ? digits.Substring(0, digits.Length - 6) : "0";
        // A result truncated to "0" is forced positive so the value never reads "-0".
        aa.isnegative = product.isnegative && aa.Value != "0";
        return aa;
    }

    public static MoneyData operator *(MoneyData a, int b)
    {
        // Going through the string conversion keeps a negative b's sign.
        MoneyData aa = b.ToString();
        return a * aa;
    }

    public static MoneyData operator *(float b, MoneyData a)//防止float转char[],丢失精确度
    {
        // Lets a float stand on the left and reuses the MoneyData * float scaling.
        return a * b;
    }
    #endregion


    #region 比较运算符
    /// <summary>
    /// Different signs decide at once. When both are negative the magnitude order is reversed, so
    /// -3 &gt; -5 holds because the magnitude 3 compares below 5.
    /// </summary>
    public static bool operator >(MoneyData a, MoneyData b)
    {
        if(a.isnegative && b.isnegative)
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ < 0;
        }
        else if(a.isnegative && !b.isnegative)
        {
            return false;
        }
        else if(!a.isnegative && b.isnegative)
        {
            return true;
        }
        else
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ > 0;
        }       
    }
    /// <summary>
    /// Mirror of &gt;. When both are negative, the larger magnitude is the smaller value.
    /// </summary>
    public static bool operator <(MoneyData a, MoneyData b)
    {
        if (a.isnegative && b.isnegative)
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ > 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return true;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return false;
        }
        else
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ < 0;
        }
    }


    public static bool operator >=(MoneyData a, MoneyData b)
    {
        // Of the comparisons, only this one checks for a null Value (for example a default
        // MoneyData) and answers false instead of comparing.
        if (a.Value == null || b.Value == null)
            return false;
        if (a.isnegative && b.isnegative)
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ <= 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return false;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return true;
        }
        else
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ >= 0;
        }
    }
    /// <summary>
    /// Mirror of &gt;=, without the null check.
    /// </summary>
    public static bool operator <=(MoneyData a, MoneyData b)
    {
        if (a.isnegative && b.isnegative)
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ >= 0;
        }
        else if (a.isnegative && !b.isnegative)
        {
            return true;
        }
        else if (!a.isnegative && b.isnegative)
        {
            return false;
        }
        else
        {
            int ab_ = BigInt.CompareTwoStringNum(a.Value.ToCharArray(), b.Value.ToCharArray());
            return ab_ <= 0;
        }
    }
    #endregion
}
