/*
 * Shared enums for position coordinate kinds and grid column control types.
 */
namespace hdplcmnt
{
    public enum PositionType
    {
        NONE,
        LATITUDE_LONGITUDE,
        PIXEL,
    }

    public enum COLUMN_TYPE
    {
        TEXT_BOX,
        CHECK_BOX,
        BUTTON,
    }
}
