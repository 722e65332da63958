/*
 * Wraps a version string and answers feature checks against it. Most checks turn the string into a
 * numeric ID from its dot-separated major and minor parts and a '+' marker. That ID is compared
 * with a VERSIONID threshold, so each IsVerXXXX check is true for that version and for any later
 * one. The static BCPversion, set by the two-argument constructor and shared by all instances,
 * shifts the ID range used by ToVersionID. Other checks look for markers in the text, and the
 * operators compare the whole string as text.
 */
using System;
using System.Collections.Generic;

namespace hdplcmnt
{
    public class VersionInfo
    {
        /// <summary>
        /// IDs follow ToVersionID: major*100000 plus the scaled minor times 10 plus the '+' flag,
        /// with 200000 added in the rebased range; for example "1.045a" gives 100000 + 4510 =
        /// 104510, which is Ver1045a.
        /// </summary>
        public enum VERSIONID
        {
            Ver1 = 1 * 100000,
            Ver101 = 1 * 100100,
            Ver102 = 1 * 100200,
            Ver103 = 1 * 100300,

            Ver1041 = 1 * 104100,
            Ver1045 = 1 * 104500,
            Ver1045a = 1 * 104510,
            Ver1045b = 1 * 104520,
            Ver1046 = 1 * 104600,
            Ver1046a = 1 * 104610,
            Ver1046b = 1 * 104620,
            Ver1046e = 1 * 104650,
            Ver1046f = 1 * 104660,
            Ver1046g = 1 * 104670,

            Ver2 = 2 * 100000,
            Ver2_100 = 3 * 100000,
            Ver2_100a = 3 * 100000 + 10,
            Ver2_100b = 3 * 100000 + 20,
            Ver2_100c = 3 * 100000 + 30,
            Ver2_100d = 3 * 100000 + 40,
            Ver2_100e = 3 * 100000 + 50,
            Ver2_100f = 3 * 100000 + 60,
        }

        /// <summary>
        /// Static, so the two-argument constructor changes it for every instance; a value of 2 adds
        /// 200000 to every ID computed afterwards.
        /// </summary>
        public static int BCPversion = 1;
        public string Version;

        public VersionInfo(string version)
        {
            this.Version = version;
        }

        public VersionInfo(string version, int bcp_version)
        {
            this.Version = version;
            BCPversion = bcp_version;
        }

        /// <summary>
        /// An empty version string counts as the newest version.
        /// </summary>
        public bool IsVerNewest()
        {
            if (Version == "")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Plain substring match, not a numeric comparison.
        /// </summary>
        public bool IsVer101()
        {
            if (Version.IndexOf("1.01") != -1)
            {
                return true;
            }

            return false;
        }

        public bool IsVer102()
        {
            if (Version.IndexOf("1.02") != -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Minor values come back scaled by 10, so "1.03" gives 30 and passes, while "1.02b" gives
        /// 22 and fails; any major of 2 or more also passes.
        /// </summary>
        public bool IsVer103()
        {
            if (GetMajorVersion() >= 2 || GetMinerVersion() >= 30)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Threshold check: true when the computed ID is at or above the named ID, so later
        /// versions pass too.
        /// </summary>
        public bool IsVer1041()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1041);
        }

        public bool IsVer1045()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1045);
        }
        public bool IsVer1045a()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1045a);
        }

        public bool IsVer1045b()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1045b);
        }

        public bool IsVer1046()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1046);
        }

        public bool IsVer1046a()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1046a);
        }

        public bool IsVer1046b()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1046b);
        }

        public bool IsVer1046e()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver1046e);
        }

        public bool IsVer2_100a()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100a);
        }

        public bool IsVer2_100b()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100b);
        }

        public bool IsVer2_100c()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100c);
        }

        public bool IsVer2_100d()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100d);
        }

        public bool IsVer2_100e()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100e);
        }

        public bool IsVer2_100f()
        {
            return IsVersionID(GetVersionID(), VERSIONID.Ver2_100f);
        }

        /// <summary>
        /// Example: "1.046e+" gives major 1, minor 465 and plus 1, so 100000 + 4650 + 1 = 104651,
        /// which passes IsVer1046e. A string with no dot gives -1 for both parts and an ID below
        /// every threshold.
        /// </summary>
        public int GetVersionID()
       {
           return ToVersionID(GetMajorVersion(), GetMinerVersion(), GetPlusVersion());
        }

        public static bool IsVersionID(int verID, VersionInfo.VERSIONID cmpID)
        {
           return verID >= (int)cmpID ? true : false;
        }

        public bool IsVer102E4()
        {
            if (IsE4() && IsVer102())
            {
                return true;
            }
            return false;
        }

        public bool IsVer103E4()
        {
            if (IsE4() && IsVer103())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks for "E4" or "+" in the first two dot-separated parts, ignoring case; a string with
        /// no dot never counts, and "1.02+" does.
        /// </summary>
        public bool IsE4()
        {
            string[] word = Version.ToUpper().Split('.');

            if (word.Length < 2)
            {
                return false;
            }

            for (int i = 0; i < 2; i++)
            {
                if (word[i].IndexOf("E4") != -1 || word[i].IndexOf("+") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A version carrying the E4 markers is never multi-hop here; otherwise "TEST" or any
        /// string containing "MHP", ignoring case, is.
        /// </summary>
        public bool IsMultiHop()
        {
            string ver = Version.ToUpper();
            if (IsE4())
            {
                return false;
            }

            if (ver == "TEST" || ver.IndexOf("MHP") != -1)
            {
                return true;
            }

            return false;
        }

        public bool IsMultiHopE4()
        {
            if (IsE4() && IsMultiHop())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Equality is by exact Version text; GetHashCode returns one constant, so equal objects
        /// always share a hash.
        /// </summary>
        public override bool Equals(object o)
        {
            if (this.Version == ((VersionInfo)o).Version)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return 0;
        }

        /// <summary>
        /// Compares the given revision with the third dot-separated part as case-insensitive text,
        /// not as a number. Returns true when the given revision sorts at or before this version's.
        /// With fewer than three parts this version's revision is "", so any non-empty argument
        /// gives false.
        /// </summary>
        public bool IsGreaterEqualRivision(string rivision)
        {
            if (string.Compare(rivision, GetRivision(), true) <= 0)
            {
                return true;
            }            

            return false;
        }

        public bool IsSmallerRivision(string rivision)
        {
            return ! IsGreaterEqualRivision(rivision);
        }

        /// <summary>
        /// == and != compare the string exactly, while the ordering operators use case-insensitive
        /// text comparison of the whole string.
        /// </summary>
        public static bool operator ==(VersionInfo ver_info, string ver)
        {
            if (ver_info.Version == ver)
            {
                return true;
            }
            return false;
        }

        public static bool operator !=(VersionInfo ver_info, string ver)
        {
            if (ver_info.Version != ver)
            {
                return true;
            }
            return false;
        }

        public static bool operator >(VersionInfo ver_info, string ver)
        {
            if (string.Compare(ver_info.Version, ver, true) > 0)
            {
                return true;
            }
            return false;
        }

        public static bool operator <(VersionInfo ver_info, string ver)
        {
            if (string.Compare(ver_info.Version, ver, true) < 0)
            {
                return true;
            }
            return false;
        }

        public static bool operator >=(VersionInfo ver_info, string ver)
        {
            if (string.Compare(ver_info.Version, ver, true) >= 0)
            {
                return true;
            }
            return false;
        }

        public static bool operator <=(VersionInfo ver_info, string ver)
        {
            if (string.Compare(ver_info.Version, ver, true) <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The 200000 offset applies when BCPversion is 2, the major is 0, or the major is 1 with
        /// minor 0. So "1.00" gives 200000 + 100000 = 300000, which is Ver2_100. With BCPversion 2,
        /// "1.00c" gives 300000 + 30 = 300030, which is Ver2_100c.
        /// </summary>
        protected static int ToVersionID(int major, int minor, int plus)
        {
            int ID = 0;
            if (BCPversion == 2 || major == 0 || (major == 1 && minor == 0))
            {
                ID = 200000;
            }
            return ID + (major * 100000) + (minor * 10) + plus;
        }

        protected string GetRivision()
        {
            string[] words = Version.Split('.');

            if (words.Length < 3)
            {
                return "";
            }

            return words[2];
        }

        /// <summary>
        /// Needs at least two dot-separated parts and a numeric first part, otherwise -1.
        /// </summary>
        protected int GetMajorVersion()
        {
            string[] words;
            int version = -1;

            words = Version.Split('.');

            if (words.Length < 2)
            {
                return -1;
            }

            if (! int.TryParse(words[0], out version))
            {
                version = -1;                
            }

            return version;
        }

        /// <summary>
        /// Returns the leading digits of the second part times 10, plus a lower-case letter suffix
        /// counted from a=1. Parsing stops at the first non-digit, so "046e+" gives 46*10 + 5 =
        /// 465. An upper-case or other suffix adds nothing, and no leading digits gives -1.
        /// </summary>
        protected int GetMinerVersion()
        {
            string[] words;
            string version_str = "";
            int version = -1;
            int alpha = 0;

            words = Version.Split('.');

            if (words.Length < 2)
            {
                return -1;
            }

            version_str = words[1];

            for (int i = 0; i < words[1].Length; i++)
            {
                if (version_str[i]  < '0' || version_str[i]  > '9')
                {
                    if (version_str[i] >= 'a' && version_str[i] <= 'z')
                    {
                        alpha = version_str[i] - 'a' + 1;
                    }
                    version_str = version_str.Remove(i, version_str.Length - i);
                    break;
                }
            }

            if (int.TryParse(version_str, out version))
            {
                version = (version * 10) + alpha;
            }
            else
            {
                version = -1;
            }
            return version;
        }

        /// <summary>
        /// Only a '+' after the first character counts; it adds 1 to the ID.
        /// </summary>
        protected int GetPlusVersion()
        {
            if (Version.IndexOf('+') > 0)
            {
                return 1;
            }
            return 0;
        }
    }
}
