/*
 * Holds Chinese and English label tables for eighteen attribute fields, unpacks a packed 32-bit
 * attribute word into those fields, and turns raw values into display text. cha_value_analyse must
 * run first to fill cha_str for the language chosen by language_flag; the field indexes from
 * analys_cha_value then select entries from cha_str[i]. The analys_value methods format a raw
 * value from flag arguments for sign, decimal places, word size and hex display. The remaining
 * helpers build group names, split text on newlines, show localized message boxes and check typed
 * input, all through static state shared by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace X3000_MotionControlUI.util
{
    public static class ValueUtil
    {
        /// <summary>
        /// Any value other than 0 or 1 leaves cha_str unfilled and makes show_message and the input
        /// checks show no text.
        /// </summary>
        public static int language_flag = 0;//1英语，0中文



        /// <summary>
        /// Sizes both cha_str and the array from analys_cha_value; index i of one matches index i
        /// of the other.
        /// </summary>
        public static int cha_count = 18;



        public static string[]   EditType  =   {"一般参数",   "下拉框","五段码下拉框"};

        public static string[]   Point  =   {"无小数点", "一位小数点", "二位小数点", "三位小数点"};

        public static string[]   Unit  =   {"-", "Hz", "A", "rpm", "V", "%", "mm",  "cm", "m", "km", "mA",  "kA", "mV",  "kV", "kHz", "W",  "kW",  "mH", "H", "us", "ms", "s",  "min", "h", "℃", "‰", "Ω", "kg", "°", "N.m", "mv/rpm", "kg.cm2", "Nm/Arms", "p/r", "p", "um", "nm", "LU", "1000LU/min", "1000LU/s2"};

        public static string[]   DispLevel  =   {"普通参数", "扩展参数", "专家参数",  "厂家参数"};

        public static string[]   Writable  =   {"任意修改", "停机修改", "只读参数",  "只写参数"};

        public static string[]   ParamType  =   {"普通参数", "机型参数", "电机参数",  "记录参数"};

        public static string[]   ParamLink  =   {"普通参数", "互联参数"};

        public static string[]   ParamLinkAB  =   {"二进制互联参数", "模拟量互联参数"};

        public static string[]   Sign  =   {"无符号", "有符号"};

        public static string[]   DispMode  =   {"十进制", "多个十进制", "十六进制"};

        public static string[]   ParamLimit  =   {"普通参数", "限制类参数"};

        public static string[]   ParamUpperLimit  =   {"参数上限不受限", "参数上限受限"};

        public static string[]   ParamLowerLimit  =   {"参数下限不受限", "参数下限受限"};

        public static string[]   PointChg  =   {"小数点不变化", "小数点1位2位切换", "小数点2位3位切换", "小数点3位4位切换"};

        public static string[]   Trigger  =   {"不触发任务", "触发任务"};

        public static string[]   Recovery  =   {"不可恢复", "可恢复"};

        public static string[]   Effective  =   {"立即生效", "再次上电生效"};

        public static string[]   Paralen  =   {"单字参数", "双字参数"};





        public static string[]   EditType_En  =   {"General parameter",    "Drop-down box","Five segment coding Drop-down box"};

        public static string[]   Point_En  =   {"No decimal point", "One decimal place", "Two decimal places", "Three decimal places"};

        public static string[]   Unit_En  =   {"-", "Hz", "A", "rpm", "V", "%", "mm",  "cm", "m", "km", "mA",  "kA", "mV",  "kV", "kHz", "W",  "kW",  "mH", "H", "us", "ms", "s",  "min", "h", "℃", "‰", "Ω", "kg", "°", "N.m", "mv/rpm", "kg.cm2", "Nm/Arms", "p/r", "p", "um", "nm", "LU", "1000LU/min", "1000LU/s2"};

        public static string[]   DispLevel_En  =   {"Common parameter", "Extended parameter", "Expert parameter",  "Manufacturer parameter"};

        public static string[]   Writable_En  =   {"Be revised freely", "Revise after shutdown", "Read only parameter",  "Write only parameter"};

        public static string[]   ParamType_En  =   {"Common parameter", "Parameters of model machine", "Motor parameter",  "Record parameter"};

        public static string[]   ParamLink_En  =   {"Common parameter", "Interconnection parameter"};

        public static string[]   ParamLinkAB_En  =   {"Binary interconnection", " Analog interconnection"};

        public static string[]   Sign_En  =   {"Unsigned", "Signed"};

        public static string[]   DispMode_En  =   {"Decimal", "Multiple decima", "Hexadecimal"};

        public static string[]   ParamLimit_En  =   {"Common parameter", "Limited parameter"};

        public static string[]   ParamUpperLimit_En  =   {"Unlimited upper limit of parameter", "Limited upper limit of parameter"};

        public static string[]   ParamLowerLimit_En  =   {"Unlimited lower limit of parameter", "Limited lower limit of parameter"};

        public static string[]   PointChg_En  =   {"Decimal point does not change", "Decimal point changes between 1 and 2", "Decimal point changes between 2 and 3", "Decimal point changes between 3 and 4"};

        public static string[]   Trigger_En  =   {"Do not trigger task", "Trigger task"};

        public static string[]   Recovery_En  =   {"Unrecoverable", "Recoverable"};

        public static string[]   Effective_En  =   {"Effective immediately", "Power on again and take effect"};

        public static string[]   Paralen_En  =   {"Single word parameter", "Double word parameter"};




        /// <summary>
        /// Filled once by cha_value_analyse with either the Chinese or the _En tables, in the same
        /// field order that analys_cha_value uses.
        /// </summary>
        public static string[][] cha_str = new string[cha_count][];








        public static List<uint> cha_value = new List<uint>();

        /// <summary>
        /// read_limit is written by analys_value and analys_value_2 in their linked case;
        /// return_limit is only read here, by analys_value.
        /// </summary>
        public static uint read_limit = 0;

        public static uint return_limit = 0;






        /// <summary>
        /// Parallel lists: analys_value_2 finds a code in var_fun_code and shows the name at the
        /// same index in var_fun_code_name, so both must keep the same length and order.
        /// </summary>
        public static List<string> var_fun_code_name = new List<string>();

        public static List<string> var_fun_code = new List<string>(); 



        /// <summary>
        /// Splits cha_value[data_index] into 18 fields by shift and mask, lowest bits first:
        /// two-bit fields at bits 0, 2, 10, 12, 14, 19 and 24, a six-bit field at bit 4, and
        /// one-bit fields at bits 16, 17, 18, 21, 22, 23 and 26 to 29; bits 30 and 31 are ignored.
        /// For 0x15 the first three fields are 1, 1 and 1. An index outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static int[] analys_cha_value (int data_index)
        {
            
            int[] return_array = new int[cha_count];

            return_array[0] = (int)cha_value[data_index] & 3;
            return_array[1] = (int)(cha_value[data_index] >> 2) & 3;
            return_array[2] = (int)(cha_value[data_index] >> 4) & 63;
            return_array[3] = (int)(cha_value[data_index] >> 10) & 3;
            return_array[4] = (int)(cha_value[data_index] >> 12) & 3;
            return_array[5] = (int)(cha_value[data_index] >> 14) & 3;
            return_array[6] = (int)(cha_value[data_index] >> 16) & 1;
            return_array[7] = (int)(cha_value[data_index] >> 17) & 1;
            return_array[8] = (int)(cha_value[data_index] >> 18) & 1;
            return_array[9] = (int)(cha_value[data_index] >> 19) & 3;
            return_array[10] = (int)(cha_value[data_index] >> 21) & 1;
            return_array[11] = (int)(cha_value[data_index] >> 22) & 1;
            return_array[12] = (int)(cha_value[data_index] >> 23) & 1;
            return_array[13] = (int)(cha_value[data_index] >> 24) & 3;
            return_array[14] = (int)(cha_value[data_index] >> 26) & 1;
            return_array[15] = (int)(cha_value[data_index] >> 27) & 1;
            return_array[16] = (int)(cha_value[data_index] >> 28) & 1;
            return_array[17] = (int)(cha_value[data_index] >> 29) & 1;


            return return_array;
        }



        public static void cha_value_analyse()
        {
            // Runs only while cha_str[0] is null, so the tables are chosen once; changing
            // language_flag later does not switch them.
            if (cha_str[0] == null )
            {
                if (language_flag == 0)
                {
                    cha_str[0] = EditType;
                    cha_str[1] = Point;
                    cha_str[2] = Unit;
                    cha_str[3] = DispLevel;
                    cha_str[4] = Writable;
                    cha_str[5] = ParamType;
                    cha_str[6] = ParamLink;
                    cha_str[7] = ParamLinkAB;
                    cha_str[8] = Sign;
                    cha_str[9] = DispMode;
                    cha_str[10] = ParamLimit;
                    cha_str[11] = ParamUpperLimit;
                    cha_str[12] = ParamLowerLimit;
                    cha_str[13] = PointChg;
                    cha_str[14] = Trigger;
                    cha_str[15] = Recovery;
                    cha_str[16] = Effective;
                    cha_str[17] = Paralen;
                }
                else if (language_flag == 1)
                {
                    cha_str[0] = EditType_En;
                    cha_str[1] = Point_En;
                    cha_str[2] = Unit_En;
                    cha_str[3] = DispLevel_En;
                    cha_str[4] = Writable_En;
                    cha_str[5] = ParamType_En;
                    cha_str[6] = ParamLink_En;
                    cha_str[7] = ParamLinkAB_En;
                    cha_str[8] = Sign_En;
                    cha_str[9] = DispMode_En;
                    cha_str[10] = ParamLimit_En;
                    cha_str[11] = ParamUpperLimit_En;
                    cha_str[12] = ParamLowerLimit_En;
                    cha_str[13] = PointChg_En;
                    cha_str[14] = Trigger_En;
                    cha_str[15] = Recovery_En;
                    cha_str[16] = Effective_En;
                    cha_str[17] = Paralen_En;
                }
                else
                { }
            }



        }



        /// <summary>
        /// Takes the plain path through analys_value_1 when bit10 or bit12_11 is 0. Otherwise it
        /// stores data_value in read_limit and formats the static return_limit instead, so the text
        /// shows whatever return_limit holds at that moment, not data_value.
        /// </summary>
        public static string analys_value (uint data_value, int bit10, int bit8, int bit1, int bit9, int bit12_11, int bit17)
        {
            string return_value = "";

            if(bit10 == 0)
            {
                return_value = analys_value_1(data_value, bit8, bit1, bit9, bit17);
            }
            else
            {
                if (bit12_11 == 0)
                {
                    return_value = analys_value_1(data_value, bit8, bit1, bit9, bit17);
                }
                else
                {
                    read_limit = data_value;
                    return_value = analys_value_1(return_limit, bit8, bit1, bit9, bit17);
                }
            }


            return return_value;
        }


        /// <summary>
        /// Like analys_value, but in the linked case the value's high byte and low byte form a
        /// "high.low" code looked up in var_fun_code. Example: 0x0102 gives "1.2". A code not found
        /// is shown as the "high.low" text itself.
        /// </summary>
        public static string analys_value_2(uint data_value, int bit10, int bit8, int bit1, int bit9, int bit12_11, int bit17)
        {
            string return_value = "";

            if (bit10 == 0)
            {
                return_value = analys_value_1(data_value, bit8, bit1, bit9, bit17);
            }
            else
            {
                if (bit12_11 == 0)
                {
                    return_value = analys_value_1(data_value, bit8, bit1, bit9, bit17);
                }
                else
                {
                    read_limit = data_value;
                    // The explicit cast keeps only the low 16 bits of read_limit.
                    byte[] return_Bytee = ByteUtil.to2Bytes((UInt16)read_limit);
                    // This local string hides the static field of the same name, so the static
                    // return_limit is left unchanged here.
                    string return_limit = Convert.ToString(return_Bytee[1])+ "."+Convert.ToString(return_Bytee[0]);

                    int code_index = var_fun_code.IndexOf(return_limit);
                    // IndexOf returns the first match, so with duplicate codes the name at the
                    // earliest position is used.
                    return_value = code_index >= 0 ? var_fun_code_name[code_index] : return_limit;
                }
            }


            return return_value;
        }



        /// <summary>
        /// bit8 of 0 treats data_value as unsigned; any other value reinterprets it as signed,
        /// 16-bit when bit17 is 0 and 32-bit otherwise. bit1 is the number of decimal places: the
        /// value is divided by 10 to that power and printed with that many digits, so 1234 with
        /// bit1 = 2 gives "12.34" and 1200 gives "12.00". The format table covers bit1 from 1 to 4.
        /// </summary>
        public static string analys_value_1(uint data_value, int bit8, int bit1, int bit9, int bit17)
        {
            string return_value = "";

            string[] str_display0_Fmt = { "0.0", "0.00", "0.000","0.0000" };



            if (bit8 == 0)
            {
                // In the unsigned whole-number case only bit9 values 0, 1 and 2 produce text, and
                // any other value returns an empty string; 2 gives hex with at least two digits,
                // so 255 shows as "0xFF" and 10 as "0x0A".
                if (bit1 == 0)
                {
                    // 无小数点

                    if (bit9 == 0)
                    {

                        // 默认按照10进制解析         

                        return_value = data_value.ToString();

                    }

                    else if (bit9 == 1)
                    {

                        // 参数要求按10进制显示

                        return_value = data_value.ToString();

                    }

                    else if (bit9 == 2)
                    {

                        // 参数要求按16进制显示

                        return_value = "0x" + data_value.ToString("X2");

                    }

                }

                else
                {
                    //有小数点

                    return_value= Math.Round((double)data_value / Math.Pow(10, bit1), bit1).ToString(str_display0_Fmt[bit1 - 1]);
                }
            }
            else
            {
                if(bit1 == 0)
                {
                    if (bit17 == 0)
                    {
                        // In the default unchecked context the cast takes the low 16 bits as
                        // signed, so 65535 shows as -1 and 32768 as -32768.
                        return_value = ((Int16)data_value).ToString();
                    }
                    else
                    {
                        // Reinterprets all 32 bits, so 4294967295 shows as -1.
                        return_value = ((Int32)data_value).ToString();
                    }
                        
                }
                else
                {
                    //有小数点
                    if(bit17 == 0)
                    {
                        // Same cast, then the decimal scaling: 65534 with bit1 = 1 becomes -2,
                        // then -0.2, printed as "-0.2".
                        return_value = Math.Round((double)(Int16)data_value / Math.Pow(10, bit1), bit1).ToString(str_display0_Fmt[bit1 - 1]);
                    }
                    else
                    {
                        return_value = Math.Round((double)(Int32)data_value / Math.Pow(10, bit1), bit1).ToString(str_display0_Fmt[bit1 - 1]);
                    }
                    
                }

            }

            return return_value;
        }


        /// <summary>
        /// Subtracts 1000, then the hundreds give the group and the remainder the index, each
        /// padded to two digits: 2305 gives 1305, group 13 and index 5, so "P13.05".
        /// </summary>
        public static string Pgroupname_Get(int show_num)
        {
            //P08.11->1811

            string P_group_name = "";

            int p_1 = (show_num - 1000) / 100;

            int p_2 = (show_num - 1000) % 100;

            if (p_1 < 10)
            {

                P_group_name = "P0" + p_1.ToString();

            }

            else
            {


                P_group_name = "P" + p_1.ToString();

            }


            if (p_2 < 10)
            {

                P_group_name = P_group_name + ".0" + p_2.ToString();

            }

            else
            {

                P_group_name = P_group_name + "." + p_2.ToString();

            }





            return P_group_name;
        }


        /// <summary>
        /// Fills the caller's array in place and returns it; the array needs one slot more than the
        /// number of "\n" characters, or an IndexOutOfRangeException is thrown. "a\nb\n" yields
        /// "a", "b" and a final empty string, and "\r" is kept, so Windows line ends leave a
        /// trailing "\r" on each piece.
        /// </summary>
        public static string[] strsub(string[] strs,string str)
        {

            //条件,用来判断是否还有子串

            int pr = 0;

            //拆分后存放子串的数组下标x

            int x = 0;
            while (str.IndexOf("\n") > 0 || str.IndexOf("\n") == 0)
            {

                //每次从下个分割符开始，找到第一个分割符所在的索引值存放到临时变量pr

                pr = str.IndexOf("\n");

                //找到子串存入数组

                strs[x] = str.Substring(0, pr).ToString();

                //去除已存储子串和分割符并将剩余部分赋给str

                str = str.Substring(pr + 1, str.Length - pr - 1);

                //准备存储下一个子串

                x++;
            }

            strs[x] = str;

            //存储最后一个子串

            return strs;
        }



        /// <summary>
        /// Codes 1 to 4 each show one message box in the current language; 0, any other code, and
        /// any language_flag other than 0 or 1 show nothing.
        /// </summary>
        public static void show_message(int show_index)
        {
            switch (show_index)
            {
                case 0:
                    break;
                case 1:
                    if (language_flag == 0)
                    { MessageBox.Show("修改失败，不在范围内"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Modification failed, out of range."); }
                    else
                    { }
                    break;
                case 2:
                    if (language_flag == 0)
                    { MessageBox.Show("只读参数"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Read only parameter."); }
                    else
                    { }
                    break;
                case 3:
                    if (language_flag == 0)
                    { MessageBox.Show("无权限修改"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Modification without permission."); }
                    else
                    { }
                    break;
                case 4:
                    if (language_flag == 0)
                    { MessageBox.Show("只能停机修改"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Modification after shutdown."); }
                    else
                    { }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// result is passed by value, so the parsed number never reaches the caller and only the
        /// true or false outcome does. A false from ByteUtil.CheckString shows a warning first;
        /// parse errors and overflow are caught and return false with no message.
        /// </summary>
        public static bool isNumber_int(string message,int result)
        {

            try
            {
                //判断贴图数据是否是数字或者是十六进制
                bool stringCheck = ByteUtil.CheckString(message);
                if (!stringCheck)
                {

                    if (language_flag == 0)
                    { MessageBox.Show("请确认输入字符是否非法"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Please confirm whether the input character is illegal."); }
                    else
                    { }

                    return false;
                }
                // Contains matches "0x" anywhere, but Substring always drops the first two
                // characters, so the prefix must come first: "0x1A" parses "1A" as 26. Hex parsing
                // accepts a full two's-complement value, so "0xFFFFFFFF" gives -1.
                if (message.Contains("0x") || message.Contains("0X"))
                {
                    string v1 = message.Substring(2, message.Length - 2);
                    result = Int32.Parse(v1, System.Globalization.NumberStyles.HexNumber);
                }
                else
                {
                    result = Int32.Parse(message);
                }


                return true;
            }
            catch
            {
                return false;
            }
        }


        public static bool isNumber_double(string message, double result)
        {

            try
            {
                //判断贴图数据是否是数字或者是十六进制
                bool stringCheck = ByteUtil.CheckString(message);
                if (!stringCheck)
                {

                    if (language_flag == 0)
                    { MessageBox.Show("请确认输入字符是否非法"); }
                    else if (language_flag == 1)
                    { MessageBox.Show("Please confirm whether the input character is illegal."); }
                    else
                    { }

                    return false;
                }

                result = Convert.ToDouble(message);
                






                return true;
            }
            catch
            {
                return false;
            }
        }

    }
}
