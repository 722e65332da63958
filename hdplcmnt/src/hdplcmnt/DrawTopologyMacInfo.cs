/*
 * Holds one PLC terminal's display data for the topology view. SetObj fills it from an SQLite
 * terminal row, Clone makes an independent copy, and GetImageIndex turns the success rate and lock
 * state into an icon index from the constant table.
 */
using System;

namespace hdplcmnt
{
    /// <summary>
    /// トポロジー上に配置するMAC単体の情報
    /// </summary>
    public class DrawTopologyMacInfo
    {
        /// <summary>
        /// Starts as an UNKNOWN node with the green index, no lock address and zero hop and cost.
        /// </summary>
        public DrawTopologyMacInfo()
        {
            Mac = "";
            SimpleName = "";
            MachineName = "";
            Type = UNKNOWN;
            SuccessRateIdx = IMAGE_INDEX_GREEN;
            IsGet = false;
            LinkupperHighPriority = "";
            Hop = 0;
            RouteCost = 0;
        }
        public DrawTopologyMacInfo Clone()
        {
            return new DrawTopologyMacInfo()
            {
                Mac = (string)Mac.Clone(),
                SimpleName = (string)SimpleName.Clone(),
                MachineName = (string)MachineName.Clone(),
                Type = Type,
                SuccessRateIdx = SuccessRateIdx,
                IsGet = IsGet,
                LinkupperHighPriority = LinkupperHighPriority,
                Hop = Hop,
                RouteCost = RouteCost,
            };
        }
        /// <summary>
        /// IsGet is true only when the row's value is exactly 1. SuccessRateIdx goes back to green
        /// whatever the row holds.
        /// </summary>
        public void SetObj(SQLITE_ACCESS.SQLiteDataItemPLCTerminal term)
        {
            Mac = term.Mac;
            SimpleName = term.SimpleName;
            MachineName = term.MachineName;
            Type = term.Mode;
            SuccessRateIdx = IMAGE_INDEX_GREEN;
            IsGet = (term.IsGet == 1);
            LinkupperHighPriority = term.LinkupperHighPriority;
            Hop = term.Hop;
            RouteCost = term.RouteCost;
        }
        /// <summary>
        /// True for both MASTER and REPEATER_MASTER types.
        /// </summary>
        public bool IsMaster()
        {
            return ((Type == MASTER) || (Type == REPEATER_MASTER));
        }
        public int GetImageIndex()
        {
            // A zero LinkupperHighPriority address picks the plain icon. Any other value adds
            // IMAGE_INDEX_LOCKED_BLACK (5) to pick the LOCKED_ colour, e.g. GREEN 4 becomes
            // LOCKED_GREEN 9.
            if (Utility.MacToInt(LinkupperHighPriority) == 0)
            {
                return SuccessRateIdx;
            }
            else
            {
                return (SuccessRateIdx + IMAGE_INDEX_LOCKED_BLACK);
            }
        }

        // SuccessRateIdx の値 (IMAGE_INDEX_BLACK～GREEN と同じ並び)
        public enum SUCCESS_RATE { LONELY = 0, REP_NG_PLC_NG = 1, REP_OK_PLC_NG = 2, REP_NG_PLC_OK = 3, REP_OK_PLC_OK = 4 }

        /// <summary>
        /// Type values, compared against the row's Mode copied by SetObj.
        /// </summary>
        public const int UNKNOWN = 0;
        public const int MASTER = 1;
        public const int TERMINAL = 2;
        public const int REPEATER_MASTER = 3;
        public const int REPEATER_TERMINAL = 4;

        /// <summary>
        /// Indexes 0 to 4 are the plain icons and 5 to 9 the locked icons, in the same colour
        /// order, so adding 5 gives the locked form.
        /// </summary>
        public const int IMAGE_INDEX_BLACK = 0;
        public const int IMAGE_INDEX_RED = 1;
        public const int IMAGE_INDEX_YELOLOW = 2;
        public const int IMAGE_INDEX_ORANGE = 3;
        public const int IMAGE_INDEX_GREEN = 4;
        public const int IMAGE_INDEX_LOCKED_BLACK = 5;
        public const int IMAGE_INDEX_LOCKED_RED = 6;
        public const int IMAGE_INDEX_LOCKED_YELOLOW = 7;
        public const int IMAGE_INDEX_LOCKED_ORANGE = 8;
        public const int IMAGE_INDEX_LOCKED_GREEN = 9;

        public string Mac;
        public string SimpleName;
        public string MachineName;
        public int Type;
        public int SuccessRateIdx;
        public bool IsGet;
        public string LinkupperHighPriority;
        public int Hop;
        public int RouteCost;
    }
}
