/*
 * Holds the flash and register address map for two board layouts, selected by a version number,
 * together with area sizes and debug log offsets. Each accessor method checks whether bcpver
 * equals 1 and otherwise returns the second layout, so 0, 2 or any other number all get the BCP2
 * value. The firmware sub and extended addresses also depend on maxsector, counted in BLOCK_SIZE
 * (64 KiB) blocks from the start of the main firmware area.
 */
namespace hdplcmnt
{
    public class Define
    {
        public static readonly int ADDRESS_BOOTLOADER = 0;
        public static readonly int ADDRESS_FIRMWARE_SUB_BCP1 = 65536;
        public static readonly int ADDRESS_LOG_BCP1 = 917504;
        public static readonly int ADDRESS_FIRMWARE_MAIN_BCP1 = 983040;
        public static readonly int ADDRESS_LOG_MIRROR_BCP1 = 1835008;
        public static readonly int ADDRESS_USERPARAM_BCP1 = 1900544;
        public static readonly int ADDRESS_USERPARAM_SUB_BCP1 = 1966080;
        public static readonly int ADDRESS_SYSTEMPARAM_BCP1 = 2031616;
        public static readonly int ADDRESS_FIRMWAREEX_MAIN_BCP1 = 2949120;
        public static readonly int ADDRESS_FIRMWAREEX_SUB_BCP1 = 2097152;
        public static readonly int ADDRESS_UREG_BCP1 = 67108864;  // 0x04000000
        public static readonly int ADDRESS_MREG_BCP1 = 134217728; // 0x08000000
        public static readonly int ADDRESS_PREG_BCP1 = 201326592; // 0x0c000000
        /// <summary>
        /// Works out to 0x04000000 + 0x2800 = 0x04002800, an offset inside the UREG window rather
        /// than a separate window.
        /// </summary>
        public static readonly int ADDRESS_FREG_BCP1 = ADDRESS_UREG_BCP1 + 0x2800;

        public static readonly int ADDRESS_FIRMWARE_SUB_BCP2 = 1245184;
        public static readonly int ADDRESS_LOG_BCP2 = 262144;
        public static readonly int ADDRESS_FIRMWARE_MAIN_BCP2 = 393216;
        public static readonly int ADDRESS_LOG_MIRROR_BCP2 = 327680;
        public static readonly int ADDRESS_USERPARAM_BCP2 = 131072;
        public static readonly int ADDRESS_USERPARAM_SUB_BCP2 = 196608;
        public static readonly int ADDRESS_SYSTEMPARAM_BCP2 = 65536;
        /// <summary>
        /// 393216 + 851968 = 1245184, the same value as ADDRESS_FIRMWARE_SUB_BCP2; 851968 is
        /// FIRMWARE_SIZE, that is 13 blocks of 65536.
        /// </summary>
        public static readonly int ADDRESS_FIRMWAREEX_MAIN_BCP2 = ADDRESS_FIRMWARE_MAIN_BCP2 + 851968;
        public static readonly int ADDRESS_FIRMWAREEX_SUB_BCP2 = 2097152;
        public static readonly int ADDRESS_UREG_BCP2 = 268435456;   // 0x10000000
        public static readonly int ADDRESS_MREG_BCP2 = 1342242816;   // 0x50010000
        public static readonly int ADDRESS_PREG_BCP2 = 1342373888;   // 0x50030000
        public static readonly int ADDRESS_DLM_BCP2 = 805306368; // 0x30000000
        public static readonly int ADDRESS_FREG_BCP2 = ADDRESS_UREG_BCP2 + 0x2800;

        public static readonly int FLASH_SIZE = 2097152;
        public static readonly int FLASHEX_SIZE = 4194304;
        public static readonly int BOOTLOADER_SIZE = 65536;
        public static readonly int FIRMWARE_SIZE = 851968;
        public static readonly int DATAAREA_SIZE = 65536;
        public static readonly int LOG_SIZE = 65536;
        public static readonly int BLOCK_SIZE = 65536;
        public static readonly int DEBUG_LOG_OFFSET = 0x3900;
        public static readonly int DEBUG_LOG_WITEPOINTER_OFFSET = 0x3FF8;
        public enum AREA { SYSTEM, USER }
        /// <summary>
        /// BCP1 is a second name for BCP1_ONLY and shares its value 0.
        /// </summary>
        public enum MIXED_BCP { BCP1_ONLY, BCP2_ONLY, BCP1_BCP2_MIXED, BCP1 = BCP1_ONLY }
        public enum MIXED_CMSR { VER1_ONLY, VER2_ONLY, VER1_VER2_MIXED }

        // BCPバージョンによる各アドレスの返却
        public static int AddressBootLoader(int bcpver) { return ADDRESS_BOOTLOADER; }

        public static int AddressFirmwareMain(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_FIRMWARE_MAIN_BCP1;
            else
                return ADDRESS_FIRMWARE_MAIN_BCP2;
        }
        /// <summary>
        /// For the second layout the result is main + max(maxsector, 13) blocks, because the fixed
        /// fallback 1245184 equals 393216 + 13 * 65536. For example, maxsector 14 gives 393216 +
        /// 917504 = 1310720, while 10 or 13 give 1245184.
        /// </summary>
        public static int AddressFirmwareSub(int bcpver, int maxsector)
        {
            if (bcpver == 1)
                return ADDRESS_FIRMWARE_SUB_BCP1;
            else if (maxsector > 13)
                return ADDRESS_FIRMWARE_MAIN_BCP2 + maxsector * BLOCK_SIZE;
            else
                return ADDRESS_FIRMWARE_SUB_BCP2;
        }
        /// <summary>
        /// For layout 1 the result counts blocks past 13 from 2097152. Maxsector 13 gives 2097152
        /// and 15 gives 2228224; below 13 the result drops under 2097152.
        /// </summary>
        public static int AddressFirmwareExMain(int bcpver, int maxsector)
        {
            if (bcpver == 1)
                return ADDRESS_FIRMWAREEX_SUB_BCP1 +
                    (maxsector - 13) * BLOCK_SIZE;
            else
                return ADDRESS_FIRMWAREEX_MAIN_BCP2;
        }
        /// <summary>
        /// For layout 2 with maxsector 13 this gives 393216 + 26 * 65536 = 2097152, the same value
        /// as ADDRESS_FIRMWAREEX_SUB_BCP2.
        /// </summary>
        public static int AddressFirmwareExSub(int bcpver, int maxsector)
        {
            if (bcpver == 1)
                return ADDRESS_FIRMWAREEX_SUB_BCP1;
            else
                return ADDRESS_FIRMWARE_MAIN_BCP2 +
                    (maxsector + 13) * BLOCK_SIZE;       // Fw1~13 + Bnd + Log
        }
        public static int AddressSystemParam(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_SYSTEMPARAM_BCP1;
            else
                return ADDRESS_SYSTEMPARAM_BCP2;
        }
        public static int AddressUserParam(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_USERPARAM_BCP1;
            else
                return ADDRESS_USERPARAM_BCP2;
        }
        public static int AddressUserSubParam(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_USERPARAM_SUB_BCP1;
            else
                return ADDRESS_USERPARAM_SUB_BCP2;
        }
        public static int AddressLog(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_LOG_BCP1;
            else
                return ADDRESS_LOG_BCP2;
        }
        public static int AddressLogMirror(int bcpver)
        {
            if (bcpver == 1)
                return ADDRESS_LOG_MIRROR_BCP1;
            else
                return ADDRESS_LOG_MIRROR_BCP2;
        }
    }
}
