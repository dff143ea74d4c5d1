/*
 * Defines a hotkey value, a key plus a modifier mask, with a text form "Key|Modifier" that the
 * string constructor parses back, along with the modifier bit values. Equality, the == and !=
 * operators and the hash all depend on the same two fields, so equal hotkeys hash alike.
 */
using System;
using System.Windows.Forms;



namespace SolreRen.GlobalHotKeys
{
    public class Constants
    {
        public struct stHotKey
        {
            public Keys Key;
            public eKeyModifiers Modifier;
            /// <summary>
            /// Hashes the text form, which encodes exactly the two fields that equality compares.
            /// </summary>
            public override int GetHashCode()
            {
                return this.ToString().GetHashCode();
            }
            /// <summary>
            /// Keys.F5 with Control and Shift gives "F5|6".
            /// </summary>
            public override string ToString()
            {
                // <Keys>|<eKeyModifiers>
                return Key.ToString() + "|" + ((int)Modifier);
            }

            #region Constructors
            public stHotKey(Keys _Key, eKeyModifiers _Modifier)
            {
                Key = _Key;
                Modifier = _Modifier;
            }

            /// <summary>
            /// Null or empty text yields Keys.Sleep with no modifier. Otherwise the key name is
            /// taken before the first '|' found from index 1, and the number after the last '|', so
            /// "F5|6" parses back to F5 with Control and Shift; text without a '|' after its first
            /// character, an unknown key name or a non-numeric modifier throws.
            /// </summary>
            public stHotKey(String RawData)
            {
                Key = System.Windows.Forms.Keys.Sleep;
                Modifier = eKeyModifiers.None;

                if (String.IsNullOrEmpty(RawData))
                {
                    // Empty rawData was loaded, use default values
                    return;
                }

                // <Keys>|<eKeyModifiers>
                int StringIndex = RawData.IndexOf('|', 1);
                String StrKey = RawData.Substring(0, StringIndex);
                this.Key = (Keys)Enum.Parse(typeof(Keys), StrKey);

                StringIndex = RawData.LastIndexOf('|');
                String StrModifier = RawData.Substring(StringIndex + 1);
                this.Modifier = (eKeyModifiers)Int32.Parse(StrModifier);
            } // end stHotKey(String RawData)
            #endregion

            #region Operator Over Loads
            public override bool Equals(object obj)
            {

                stHotKey HK2 = (stHotKey)obj;

                if (Key == HK2.Key
                    && Modifier == HK2.Modifier)
                {
                    return true;
                }
                return false;
            }

            public static bool operator ==(stHotKey Hotkey1, stHotKey Hotkey2)
            {
                if (Hotkey1.Key == Hotkey2.Key
                    && Hotkey1.Modifier == Hotkey2.Modifier)
                {
                    return true;
                }
                return false;
            }

            public static bool operator !=(stHotKey Hotkey1, stHotKey Hotkey2)
            {
                if (Hotkey1.Key == Hotkey2.Key
                    && Hotkey1.Modifier == Hotkey2.Modifier)
                {
                    return false;
                }
                return true;
            }
            #endregion
        }

        /// <summary>
        /// Bit values that can be combined with |, e.g. Control | Shift is 6; stHotKey stores and
        /// prints the combined number.
        /// </summary>
        public enum eKeyModifiers
        {
            /// <summary>
            /// No modifiers
            /// </summary>
            None = 0,
            /// <summary>
            /// Either ALT key must be held down.
            /// </summary>
            Alt = 1,
            /// <summary>
            /// Either CTRL key must be held down.
            /// </summary>
            Control = 2,
            /// <summary>
            /// Either SHIFT key must be held down.
            /// </summary>
            Shift = 4,
            /// <summary>
            /// Either WINDOWS key must be held down.
            /// </summary>
            Windows = 8,
        }
    }
}
