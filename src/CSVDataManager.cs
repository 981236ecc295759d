/*
 * Loads the normalOils table once through CSVReader into a static list of rows. It then reads
 * single cells as unsigned 64-bit numbers, first expanding scientific notation into plain digits.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVDataManager : MonoBehaviour
{
    public static CSVDataManager instance;
    public static List<Dictionary<string, object>> normalOil;

    private void Awake()
    {
        // Only the first instance loads the table; later copies destroy their own GameObject.
        if (instance == null)
        {
            instance = this;

            normalOil = CSVReader.Read("normalOils");
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public ulong GetValueFromNormal(string arg, int index)
    {
        // index picks the row and arg the column; a row or key that is not present throws.
        string str = normalOil[index][arg].ToString();
        str = SignificantFiguresToValidationUlongString(str);
        return System.Convert.ToUInt64(str);
    }

    public string SignificantFiguresToValidationUlongString(string str)
    {
        // Expects the "mantissa E+exponent" form. For "1.5E+03" the loop shifts the decimal point
        // until the mantissa is whole (15, one shift), the exponent drops to 2, and "15" plus "00"
        // gives "1500". Strings without E come back unchanged.
        if (str.Contains("E"))
        {
            // 가수부 
            decimal mantissa = decimal.Parse(str.Substring(0, str.IndexOf("E")));

            // 지수부
            int exponentForm = int.Parse(str.Substring(str.IndexOf("+") + 1, str.Length - str.IndexOf("+") - 1));

            // 지수 내림
            int floorCount = 0;
            for (int i = 0; i < exponentForm; i++)
            {
                if (mantissa == decimal.Truncate(mantissa))
                {
                    break;
                }
                else
                {
                    mantissa *= 10;
                    floorCount++;
                }
            }

            // 끊은 만큼 지수에서 뺄셈
            exponentForm -= floorCount;

            // 지수만큼 String 에서 0 추가
            string strZero = string.Empty;
            for (int i = 0; i < exponentForm; i++)
            {
                strZero += "0";
            }

            // 결과 출력
            str = mantissa.ToString("G29") + strZero;
        }

        return str;
    }
}
