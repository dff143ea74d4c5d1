/*
 * Builds random password strings from a character set chosen by PasswordType, drawing every
 * character index from a cryptographic random generator. Generate picks hex digits, decimal
 * digits, or letters plus symbols plus digits, then appends one character per NextRandom call
 * until the string is long enough. NextRandom uses rejection sampling so each index is equally
 * likely. AlfabetLetters and SymbolList can replace the letter and symbol sets before Generate
 * runs, and the generator built in the constructor serves every call.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace DataTransfer.Cryptography
{
    public class GeneratePassword
    {
        private string g_Alfabet = "abcdefghijklmnopqrstuvwxyz";
        private string g_Symbol = "!#¤%&/()=?`@£$€{}+-.,;:_";
        private string g_HexNumList = "0123456789abcdef";

        private RNGCryptoServiceProvider g_Rand = null;

        public string AlfabetLetters
        {
            set
            {
                g_Alfabet = value;
            }

            get
            {
                return g_Alfabet;
            }
        }

        public string SymbolList
        {
            set
            {
                g_Symbol = value;
            }

            get
            {
                return g_Symbol;
            }
        }

        public GeneratePassword()
        {
            g_Rand = new RNGCryptoServiceProvider();
        }

        public enum PasswordType : int { Hex=0, Normal=1, Numbers=2 };

        /// <summary>
        /// Returns a uniform value in [minValue, maxValue); an empty or inverted range returns
        /// minValue without drawing any bytes.
        /// </summary>
        private Int32 NextRandom(Int32 minValue, Int32 maxValue)
        {
            Int32 range = maxValue - minValue;
            if (range <= 0)
                return minValue;

            byte[] buffer = new byte[4];
            // Only raw values below the largest multiple of range are kept, so the modulo carries
            // no bias; for range 10, UInt32.MaxValue % 10 is 5, limit is 4294967290, and the five
            // highest values are drawn again.
            UInt32 limit = UInt32.MaxValue - (UInt32.MaxValue % (UInt32)range);
            UInt32 value;

            do
            {
                g_Rand.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);

            return minValue + (Int32)(value % (UInt32)range);
        }
        
        /// <param name="PType">0=Hexadecimal 1=Normal 2=Numbers</param>
        public string Generate(PasswordType PType, Int32 Length)
        {
            if (Length <= 0)
                return null;

            string returnPassword = null;
            
            Int32 charIndex;

            if(PType == PasswordType.Hex)
            {
                do
                {
                    charIndex = NextRandom(0, g_HexNumList.Length);

                    returnPassword += g_HexNumList[charIndex].ToString();
                } while (returnPassword.Length < Length);

                return returnPassword;
            }
            else if (PType == PasswordType.Numbers)
            {
                do
                {
                    returnPassword += (NextRandom(0, 10)).ToString();
                } while (returnPassword.Length < Length);

                return returnPassword;
            }
            else if (PType == PasswordType.Normal)
            {
                string GenList = g_Alfabet + g_Symbol + "0123456789";
                Int32 AlfLen = g_Alfabet.Length;

                do
                {
                    // With the default sets GenList holds 26 letters, 24 symbols and 10 digits, so
                    // an index from 0 to 25 is a letter, and a second draw makes it uppercase half
                    // the time.
                    charIndex = NextRandom(0, GenList.Length);

                    //Uppercase
                    if (charIndex < AlfLen)
                    {
                        if (NextRandom(0, 2) == 0)
                            returnPassword += GenList[charIndex].ToString().ToUpper();
                        else
                            returnPassword += GenList[charIndex].ToString();
                    }
                    else
                    {
                        returnPassword += GenList[charIndex].ToString();
                    }
                } while (returnPassword.Length < Length);

                return returnPassword;
            }

            // Reached only for a PType outside the three named members, such as an arbitrary
            // integer cast to the enum.
            return null;
        }
    }
}
