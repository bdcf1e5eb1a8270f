/*
 * Formats currency amounts as text. ToQianFenHaoString groups digits with commas. CoinFormat and
 * CoinFormat_new pick a K, M or B suffix from the digit count, scale and round to one decimal,
 * then trim the string with StrLength. CoinFormat abbreviates from four digits up. CoinFormat_new
 * keeps the full grouped number up to seven digits and abbreviates from eight.
 */
using net_pb;
using UnityEngine;

public static class GameCoinUtil
{
	/// <summary>
	/// Digit counts at which a suffix starts: 4 digits for thousands, 7 for millions, 10 for
	/// billions.
	/// </summary>
	private const int KLENGTH = 4;
	private const int MLENGTH = 7;
	private const int BLENGTH = 10;
	
	private const int K = 1000;
	private const int M = K * 1000;
	/// <summary>
	/// B is 1,000,000,000, which still fits in an int; comparisons against long values widen it.
	/// </summary>
	private const int B = M * 1000;
	private const int KEEP = 1;
	

	/// <summary>
	/// Splits the value into groups by division and modulo, and pads each inner group to three
	/// digits with d3, so 1234567 gives "1,234,567" and 1005 gives "1,005". Values below 1000,
	/// negatives included, come back unformatted.
	/// </summary>
	public static string ToQianFenHaoString(this long num)
	{
		string str = string.Empty;
		if(num>=B)
		{
			str = string.Format("{0:d},{1:d3},{2:d3},{3:d3}", (num/B), (num%B)/M, (num%M)/1000, num%1000);
		}
		else if(num >= M)
		{
			str = string.Format("{0:d},{1:d3},{2:d3}", (num/M), (num%M)/1000, num%1000);
		}
		else if( num >=1000)
		{
			str = string.Format("{0:d},{1:d3}", (num/1000), num%1000);
		}
		else
		{
			str = num.ToString();
		}
		return str;	
	}
	public static string ToQianFenHaoString(this int num)
	{
		return ToQianFenHaoString((long)num);
	}
	//保留一位小数
	public static double Tofraction(float number)
	{
		// The float is widened to double and rounded to one decimal place.
		return System.Math.Round(number, 1);
	}
	/// <summary>
	/// 钱格式化的显示 七位数字以上 格式如下： 1.38M(百万)
	///                                   1024K(千)  
	///                                   102K(千)  
	///                                   1024  小于千的话直接用数值
	/// </summary>
	/// <param name='number'>
	/// 需要格式化的金额数字
	/// </param>
	public static string CoinFormat(long number)
	{
		string strNum = string.Empty;
		int lenNumber = number.ToString().Length;//格式化的数字操作位数
        float nums;
		double num;
		if(lenNumber >= BLENGTH)
		{
			// Example: 1234567890 has 10 digits, scales to about 1.23 and rounds to 1.2, giving
			// "1.2B".
			nums = number/(1000.00f*1000.00f*1000.00f);
			num = System.Math.Round(nums,1);
			strNum = num.ToString();
			strNum = StrLength(strNum) + "B";
		}
		else
		{
            if (lenNumber >= 7)
            {
               // Examples: 2500000 gives 2.5 and "2.5M"; 15300 gives 15.3 and "15.3K".
               nums = number / 1000000.00f;
            } 
            else
            {
                nums = number / 1000.00f;   
            }


            num = System.Math.Round(nums, 1);
            // A scaled value that rounds to 1000 moves up to the next suffix. For example,
            // 999999999 rounds to 1000.0 and displays with a B suffix.
            if (num >= 1000)
            {
                nums = (float)num / 1000.00f;
                num = System.Math.Round(nums, 1);
                strNum = num.ToString();
                strNum = StrLength(strNum) + (lenNumber >= 7 ? "B" : "M");
                return strNum;
            }
            strNum = num.ToString();
            if (lenNumber >= 7)
            {
                strNum = StrLength(strNum) + "M";
            }
            else if (lenNumber >= 4)
            {
                strNum = StrLength(strNum) + "K";
            }
            else
            {
                // Under four digits, the raw number is shown instead of the rounded quotient.
                strNum = number.ToString();
            }

          
          
        }//格式化的显示
		return strNum;
	} 
    /// <summary>
    /// 达到1000万进制换成M
    /// </summary>
    public static string CoinFormat_new(long number)
    {
        string strNum = string.Empty;
        int lenNumber = number.ToString().Length;//格式化的数字操作位数
        float nums;
        double num;
        if (lenNumber >= BLENGTH)
        {
            nums = number / (1000.00f * 1000.00f * 1000.00f);
            num = System.Math.Round(nums, 1);
            strNum = num.ToString();
            strNum = StrLength(strNum) + "B";
        }
        else
        {
            if (lenNumber >= 8)
            {
                nums = number / 1000000.00f;
                num = System.Math.Round(nums, 1);
            // Example: 999960000 scales to 999.96, which rounds to 1000.0, so it is shown as 1.0
            // with a B suffix, i.e. "1B".
            if (num >= 1000)
            {
                nums = (float)num / 1000.00f;
                num = System.Math.Round(nums, 1);
                strNum = num.ToString();
                strNum = StrLength(strNum) + "B";
                return strNum;
            }
            strNum = num.ToString();
            strNum = StrLength(strNum) + "M";

            }
            else
            {

                strNum = ToQianFenHaoString(number);
            }



        }//格式化的显示
        return strNum;
    }

 

	// 数值定义长度
	private static string StrLength(string sTNum)
	{
		string sTemp = sTNum;
		if (sTNum.IndexOf(".") >= 0)
		{
			if (sTNum.IndexOf(".") > 3)
			{
	            if (sTNum.Length >= 4)
	            {
	                sTemp = sTNum.Substring(0, 4);
	            }
			}
			else if (sTNum.IndexOf(".") <= 3)
			{
	            if (sTNum.Length >= 5)
	            {
	                sTemp = sTNum.Substring(0, 5);
	            }
			}
		}
		else
		{
            if (sTNum.Length >= 4)
            {
               sTemp = sTNum.Substring(0, 4);
            }
		}
		return sTemp;

	}

}
