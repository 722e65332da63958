/*
 * Kinds of firmware or bootloader image an update can write.
 */
using HDPLC_ACCESS;

namespace HDPLC_MANAGER
{
    //Firmアップデートの種類
    public enum FIRMTYPE
    {
        FIRMWARE,
        FIRMWARE_EXT,
        FIRMWARE_SIGNATURE,
        FIRMWARE_TH,
        BOOTLOADER,
        BOOTLOADER_SIGNATURE,
        /// <summary>
        /// Shares FIRMWARE's value, so comparisons and switches cannot tell the two apart.
        /// </summary>
        FIRMWARE_BCP = FIRMWARE,
    };
}
