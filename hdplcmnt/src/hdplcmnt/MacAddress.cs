/*
 * Holds a 48-bit hardware address in a ulong, using ulong.MaxValue as the marker for no address.
 * Parse builds an address from text, and ToString writes it back as six colon-separated upper-case
 * hex pairs, or as an empty string for the marker.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;

namespace hdplcmnt
{
    /* 6 byte hardware address, eg 00:01:02:09:54:f8 */
    public class MacAddress
    {
        /// <summary>
        /// Matches six hex pairs with an optional '-' or ':' between each pair, so
        /// 00-01-02-09-54-f8, 00:01:02:09:54:f8, 0001020954f8 and mixed separators all match.
        /// </summary>
        private static readonly Regex MAC_ADDRESS_PATTERN = new Regex(
            "^" +
            "([0-9a-fA-F]{2})" +
            "(?:-|:)?" +
            "([0-9a-fA-F]{2})" +
            "(?:-|:)?" +
            "([0-9a-fA-F]{2})" +
            "(?:-|:)?" +
            "([0-9a-fA-F]{2})" +
            "(?:-|:)?" +
            "([0-9a-fA-F]{2})" +
            "(?:-|:)?" +
            "([0-9a-fA-F]{2})" +
            "$"
            );

        public ulong RawAddress { get; private set; }

        public MacAddress()
            : this(ulong.MaxValue)
        {
        }
        public MacAddress(MacAddress orig)
            : this(orig.RawAddress)
        {
        }
        /// <summary>
        /// Every value except the marker is masked to the low 48 bits, e.g. 0xAB000001020954F8
        /// becomes 0x0001020954F8.
        /// </summary>
        public MacAddress(ulong address)
        {
            if (address == ulong.MaxValue)
            {
                this.RawAddress = ulong.MaxValue;
            }
            else
            {
                this.RawAddress = address & 0x0000FFFFFFFFFFFF;
            }
        }

        public static MacAddress Parse(String str)
        {
            if (str == null)
            {
                throw new ArgumentNullException();
            }
            if (str == "")
            {
                return new MacAddress();
            }
            Match m = MAC_ADDRESS_PATTERN.Match(str);
            if (!m.Success)
            {
                throw new FormatException();
            }
            // Skip(1) drops group 0, the whole match, so only the six pairs are joined:
            // 00-01-02-09-54-f8 becomes 0001020954f8 and is parsed in base 16.
            return new MacAddress(Convert.ToUInt64(
                string.Join("", m.Groups.Cast<Group>().Skip(1)), 16));
        }

        /// <summary>
        /// Compares RawAddress only; null or another type gives false.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (!(obj is MacAddress))
            {
                return false;
            }
            return this.RawAddress == ((MacAddress)obj).RawAddress;
        }

        public override String ToString()
        {
            string hex = this.RawAddress.ToString("X12");
            var sb = new StringBuilder(18);
            if (this.RawAddress == ulong.MaxValue)
            {
                return "";
            }

            for (int i = 0; i < 6; i++)
            {
                sb.Append(hex.Substring(i * 2, 2));
                sb.Append(':');
            }
            // Drops the colon added after the sixth pair.
            sb.Length--;
            return sb.ToString();
        }

        public override int GetHashCode()
        {
            return this.RawAddress.GetHashCode();
        }
    }
}
