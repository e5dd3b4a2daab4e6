/*
 * A serializable three-part version number with value equality and ordering. The ==, <, > and
 * Equals members all go through Compare, so two instances with the same numbers are equal. Compare
 * orders by Major, then Minor, then Patch.
 */
using System;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities
{
    [Serializable]
    [DataContract]
    public class EvmefenVersion
    {
        public EvmefenVersion()
        {
        }

        public EvmefenVersion(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
        }

        [DataMember]
        public int Major { get; set; }

        [DataMember]
        public int Minor { get; set; }

        [DataMember]
        public int Patch { get; set; }

        /// <summary>
        /// A version of 0.0.0 is not set.
        /// </summary>
        public bool IsSet()
        {
            return Major != 0 || Minor != 0 || Patch != 0;
        }

        public static bool operator <(EvmefenVersion a, EvmefenVersion b)
        {
            return Compare(a, b) < 0;
        }

        public static bool operator >(EvmefenVersion a, EvmefenVersion b)
        {
            return Compare(a, b) > 0;
        }

        public static bool operator ==(EvmefenVersion a, EvmefenVersion b)
        {
            // Null equals only null. ReferenceEquals is used because == here would call this
            // operator again.
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return ReferenceEquals(a, b);
            }

            return Compare(a, b) == 0;
        }

        public static bool operator !=(EvmefenVersion a, EvmefenVersion b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            // An obj that is not a version becomes null through as, so Equals returns false for
            // it.
            return this == obj as EvmefenVersion;
        }

        public override int GetHashCode()
        {
            // Example: 2.5.13 hashes to (2*1000+5)*1000+13 = 2005013, and equal versions give
            // equal hashes.
            return (Major * 1000 + Minor) * 1000 + Patch;
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + Patch;
        }

        private static int Compare(EvmefenVersion a, EvmefenVersion b)
        {
            // Example: 1.9.0 against 2.0.0 is decided by Major alone. 1.2.3 against 1.2.10 reaches
            // Patch and is smaller, since the parts compare as numbers, not text.
            if (a.Major != b.Major)
            {
                return a.Major.CompareTo(b.Major);
            }

            if (a.Minor != b.Minor)
            {
                return a.Minor.CompareTo(b.Minor);
            }

            return a.Patch.CompareTo(b.Patch);
        }
    }
}
