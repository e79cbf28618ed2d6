/*
 * Turns either a table index or a decimal string into an integer offset, falling back to the first
 * table entry's value when the input is out of range. The index path reads a fixed 33-entry table.
 * The string path scales the parsed number by 10000 and subtracts a base. Neither path keeps state
 * between calls.
 */
using System;

namespace wgtTool
{
    public class CityOffsetLookup
    {
        private const int G_GUANG_ZHOU = 883;
        private const int G_BEI_JING = 1015;
        private const int G_TIAN_JIN = 1011;
        private const int G_SHANG_HAI = 946;
        private const int G_HA_ER_BIN = 1066;
        private const int G_SHEN_YANG = 1035;
        private const int G_CHANG_CHUN = 1048;
        private const int G_BAO_TOU = 986;
        private const int G_YIN_CHUAN = 961;
        private const int G_TAI_YUAN = 970;
        private const int G_WU_LOU_MU_QI = 1015;
        private const int G_LA_SA = 799;
        private const int G_XI_NING = 911;
        private const int G_LAN_ZHOU = 926;
        private const int G_XI_AN = 944;
        private const int G_SHI_JIA_ZHUANG = 997;
        private const int G_JI_NAN = 988;
        private const int G_ZHENG_ZHOU = 966;
        private const int G_HE_FEI = 947;
        private const int G_NAN_JING = 949;
        private const int G_WU_HAN = 936;
        private const int G_CHONG_QING = 914;
        private const int G_CHENG_DU = 913;
        private const int G_KUN_MING = 836;
        private const int G_GUI_YANG = 868;
        private const int G_CHANG_SHA = 915;
        private const int G_NAN_CHANG = 920;
        private const int G_HANG_ZHOU = 936;
        private const int G_FU_ZHOU = 891;
        private const int G_NAN_NING = 877;
        private const int G_TAI_BEI = 900;
        private const int G_SHEN_ZHEN = 887;
        private const int G_HAI_KOU = 863;
        /// <summary>
        /// Must match the number of entries in iArrayG, because it sizes the array and is the upper
        /// bound checked in g_cityOffset.
        /// </summary>
        private const byte G_SEL_MAX = 33;
        private const int G_OFFSET_DEF = G_GUANG_ZHOU;
        private const int G_BASE = 97000;    // G(offset)=0
        /// <summary>
        /// Inclusive ceiling: an offset of exactly 1500 is returned, while 1501 falls back to the
        /// default.
        /// </summary>
        private const int G_OFFSET_MAX = 1500;                  

        /// <summary>
        /// Entries are read only by position, so equal values at different indexes, such as 1015 at
        /// indexes 1 and 10, do not conflict.
        /// </summary>
        private int[] iArrayG=new int[G_SEL_MAX]{   G_GUANG_ZHOU, G_BEI_JING, G_TIAN_JIN, G_SHANG_HAI,
                                                    G_HA_ER_BIN, G_SHEN_YANG, G_CHANG_CHUN, G_BAO_TOU,
                                                    G_YIN_CHUAN, G_TAI_YUAN, G_WU_LOU_MU_QI, G_LA_SA,
                                                    G_XI_NING, G_LAN_ZHOU, G_XI_AN, G_SHI_JIA_ZHUANG,
                                                    G_JI_NAN, G_ZHENG_ZHOU, G_HE_FEI, G_NAN_JING,
                                                    G_WU_HAN, G_CHONG_QING, G_CHENG_DU, G_KUN_MING,
                                                    G_GUI_YANG, G_CHANG_SHA, G_NAN_CHANG, G_HANG_ZHOU,
                                                    G_FU_ZHOU, G_NAN_NING, G_TAI_BEI, G_SHEN_ZHEN, G_HAI_KOU,};     // offset per city index

        public int g_cityOffset(int iIdx)
        {
            // Negative or too-large indexes return the default instead of throwing
            // IndexOutOfRangeException.
            if(iIdx<0 || iIdx>=G_SEL_MAX)
            {
                return G_OFFSET_DEF;
            }
            return iArrayG[iIdx];
        }


        public int g_offset(string gVal)
        {
            // Parses with the current culture, so the decimal separator follows the system
            // settings; non-numeric text throws FormatException.
            float val = Convert.ToSingle(gVal);
            val *= 10000;
            // For example, "9.6" scales to 96000, which is below the base and gives the default,
            // while "9.7883" scales to 97883 and yields 883.
            if(val<G_BASE)
            {
                return G_OFFSET_DEF;    // default
            }
            val -= G_BASE;
            // Rounded to the nearest integer, so float error cannot land one below the typed
            // digits.
            int ofset = (int)Math.Round(val);
            if(ofset>G_OFFSET_MAX)
            {
                return G_OFFSET_DEF;
            }
            return ofset;
        }
    }
}
