/*
 * Pairs a System.Version with a beta flag and lets two such values be compared with the usual
 * operators. Every equality and ordering test looks only at the Version part, so the flag affects
 * nothing but the text that ToString gives.
 */
using System;

namespace SolreRen.AutomaticUpdateSystems
{
    public class ExVersion
    {
        private Version gVersion;
        private bool gIsBeta;

        public ExVersion(Version Version, bool IsBeta)
        {
            gVersion = Version;
            gIsBeta = IsBeta;
        }

        /// <summary>
        /// Parses the text with the Version(string) constructor, so text such as "1.2.3" works and
        /// malformed text throws before either field is set.
        /// </summary>
        public ExVersion(string Version, bool IsBeta)
        {
            gVersion = new Version(Version);
            gIsBeta = IsBeta;
        }

        public Version Version
        {
            get { return gVersion; }
        }

        public bool IsBeta
        {
            get { return gIsBeta; }
        }

        /// <summary>
        /// Gives the version followed by its channel: 1.2.0 with IsBeta true gives "1.2.0 BETA",
        /// and with false it gives "1.2.0 Stable".
        /// </summary>
        public override string ToString()
        {
            if (gIsBeta)
            {
                return gVersion.ToString() + " BETA";
            }
            return gVersion.ToString() + " Stable";
        }

        public override int GetHashCode()
        {
            throw new Exception("GetHashCode() is not added");
        }

        /// <summary>
        /// Equal when the Version parts are equal; IsBeta is not compared, so 1.0 BETA equals 1.0
        /// Stable.
        /// </summary>
        public override bool Equals(object obj)
        {      
            ExVersion v2 = (ExVersion)obj;

            if (this.Version == v2.Version)
            {
                 return true;
            }

            return false;
        }

        #region Operator Overloads
        /// <summary>
        /// Two null references are equal and a null against a non-null is not; otherwise only the
        /// Version parts are compared, through Version's own value equality.
        /// </summary>
        public static bool operator ==(ExVersion V1, ExVersion V2)
        {
            if (ReferenceEquals(V1, null) || ReferenceEquals(V2, null))
            {
                return ReferenceEquals(V1, V2);
            }
            if (V1.Version == V2.Version)
            {
                return true;
            }
            return false;
        } // Operator "=="

        /// <summary>
        /// Mirrors == case by case, so for any pair of arguments exactly one of the two operators
        /// returns true.
        /// </summary>
        public static bool operator !=(ExVersion V1, ExVersion V2)
        {    
            if (ReferenceEquals(V1, null) || ReferenceEquals(V2, null))
            {
                return !ReferenceEquals(V1, V2);
            }
            if (V1.Version == V2.Version)
            {
                return false;
            }
            return true;
        } // Operator "!="

        /// <summary>
        /// The ordering operators delegate to Version's comparison, which orders by major, minor,
        /// build, then revision, with a missing component ranking below any present one (1.0 &lt;
        /// 1.0.0); the beta flag plays no part.
        /// </summary>
        public static bool operator >(ExVersion V1, ExVersion V2)
        {    
            if (V1.Version > V2.Version)
            {
                return true;
            }
            return false;
        } // Operator ">"

        public static bool operator >=(ExVersion V1, ExVersion V2)
        {
            if (V1.Version >= V2.Version)
            {
                return true;
            }
            return false;
        } // Operator ">="

        public static bool operator <=(ExVersion V1, ExVersion V2)
        {    
            if (V1.Version <= V2.Version)
            {
                return true;
            }
            return false;
        } // Operator "<="

        public static bool operator <(ExVersion V1, ExVersion V2)
        {    
            if (V1.Version < V2.Version)
            {
                return true;
            }
            return false;
        } // Operator "<"
        #endregion
    }
}
