/*
 * Encrypts data with a remote party's RSA public key and decrypts data with a locally generated
 * RSA key pair, using PKCS#1 v1.5 padding because OAEP is turned off. GetLocalPublicKey exports
 * the local public key as a tagged text string, and SetRemotePublicKey parses the same format
 * coming from the other side. This exchange must happen before Encrypt, which uses the remote key.
 * Encrypt and Decrypt split data into fixed-size chunks and join the RSA results, so payloads of
 * any length can pass through. Dispose clears both keys.
 */
using System;

using System.IO;
using System.Security.Cryptography;
namespace DataTransfer.Cryptography
{
    public class AsyncCryptoEngine : IDisposable
    {
        /// <summary>
        /// false selects PKCS#1 v1.5 padding instead of OAEP; both ends must use the same choice
        /// for decryption to succeed.
        /// </summary>
        private const bool DoOAEPPadding = false;

        /// <summary>
        /// Holds only the remote public key; it stays null until SetRemotePublicKey is called.
        /// </summary>
        private RSACryptoServiceProvider gEncrypter;
        /// <summary>
        /// A new key pair created in the constructor. Its public half is what GetLocalPublicKey
        /// exports, and its private half decrypts whatever the peer encrypted with that public key.
        /// </summary>
        private RSACryptoServiceProvider gDecrypter;

        public AsyncCryptoEngine()
        {
            gDecrypter = new RSACryptoServiceProvider();
        }
        #region Dispose memthod
        public void Dispose()
        {
            if (!(gEncrypter == null))
            {
                gEncrypter.Clear();
                gEncrypter = null;
            }
            if (!(gDecrypter == null))
            {
                gDecrypter.Clear();
                gDecrypter = null;
            }
        }
        #endregion
        #region Public method for seting remote public key
        public void SetRemotePublicKey(string RawText)
        {
            gEncrypter = new RSACryptoServiceProvider();
            RSAParameters RP = RSAParametersFromString(RawText);
            gEncrypter.ImportParameters(RP);
        }
        #endregion

        #region Public method for getting local public key
        /// <summary>
        /// Each field that is present is written as &lt;Name&gt;=base64&lt;"&gt;. Because
        /// ExportParameters(false) exports only the public part, just Exponent and Modulus are
        /// present and the private-field branches are skipped. A &lt;Key&gt; entry holding the
        /// public CSP blob is always appended last, and RSAParametersFromString reads that entry.
        /// </summary>
        public string GetLocalPublicKey()
        {
            RSAParameters RP = gDecrypter.ExportParameters(false);
            string FullKeyInfo = "";

            if (!(RP.D == null))
            {
                string D = Convert.ToBase64String(RP.D);
                FullKeyInfo += "<D>=" + D + "<\">";
            }
            if (!(RP.DP == null))
            {
                string DP = Convert.ToBase64String(RP.DP);
                FullKeyInfo += "<DP>=" + DP + "<\">";
            }
            if (!(RP.DQ == null))
            {
                string DQ = Convert.ToBase64String(RP.DQ);
                FullKeyInfo += "<DQ>=" + DQ + "<\">";
            }

            if (!(RP.Exponent == null))
            {
                string Exponent = Convert.ToBase64String(RP.Exponent);
                FullKeyInfo += "<Exponent>=" + Exponent + "<\">";
            }
            if (!(RP.InverseQ == null))
            {
                string InverseQ = Convert.ToBase64String(RP.InverseQ);
                FullKeyInfo += "<InverseQ>=" + InverseQ + "<\">";
            }
            if (!(RP.Modulus == null))
            {
                string Modulus = Convert.ToBase64String(RP.Modulus);
                FullKeyInfo += "<Modulus>=" + Modulus + "<\">";
            }

            if (!(RP.P == null))
            {
                string P = Convert.ToBase64String(RP.P);
                FullKeyInfo += "<P>=" + P + "<\">";
            }
            if (!(RP.Q == null))
            {
                string Q = Convert.ToBase64String(RP.Q);
                FullKeyInfo += "<Q>=" + Q + "<\">";
            }

            byte[] SymKey = gDecrypter.ExportCspBlob(false);
            string KeyStr = Convert.ToBase64String(SymKey);
            FullKeyInfo += "<Key>=" + KeyStr + "<\">";

            return FullKeyInfo;
        }
        #endregion

        #region Private metthod where we go from a string to RSA parrameter
        /// <summary>
        /// Finds each tag at its first occurrence and reads up to the next &lt;"&gt; terminator.
        /// Base64 never contains '&lt;', so the terminator cannot appear inside a value. Tags that
        /// are absent leave their field null. The &lt;Key&gt; entry is read without checking for
        /// it, so the input should come from GetLocalPublicKey, which always writes that entry.
        /// </summary>
        private RSAParameters RSAParametersFromString(string RawInput)
        {
            RSAParameters RP = new RSAParameters();

            int StartPos = 0;
            int EndPos = 0;

            StartPos = RawInput.IndexOf("<D>=");
            if (StartPos != -1)
            {
                StartPos += "<D>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.D = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }

            StartPos = RawInput.IndexOf("<DP>=");
            if (StartPos != -1)
            {
                StartPos += "<DP>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.DP = Convert.FromBase64String(RawInput.Substring(StartPos, EndPos - StartPos));
            }
            StartPos = RawInput.IndexOf("<DQ>=");
            if (StartPos != -1)
            {
                StartPos += "<DQ>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.DQ = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }

            StartPos = RawInput.IndexOf("<Exponent>=");
            if (StartPos != -1)
            {
                StartPos += "<Exponent>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.Exponent = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }
            StartPos = RawInput.IndexOf("<InverseQ>=");
            if (StartPos != -1)
            {
                StartPos += "<InverseQ>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.InverseQ = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }
            StartPos = RawInput.IndexOf("<Modulus>=");
            if (StartPos != -1)
            {
                StartPos += "<Modulus>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.Modulus = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }

            StartPos = RawInput.IndexOf("<P>=");
            if (StartPos != -1)
            {
                StartPos += "<P>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.P = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }
            StartPos = RawInput.IndexOf("<Q>=");
            if (StartPos != -1)
            {
                StartPos += "<Q>=".Length;
                EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
                RP.Q = Convert.FromBase64String(RawInput.Substring(StartPos, (EndPos - StartPos)));
            }

            StartPos = RawInput.IndexOf("<Key>=");
            StartPos += "<Key>=".Length;
            EndPos = RawInput.IndexOf("<\">", (StartPos + 1));
            string KeyStr = RawInput.Substring(StartPos, (EndPos - StartPos));
            byte[] SymKey = Convert.FromBase64String(KeyStr);

            return RP;
        }
        #endregion

        #region Public method for Encryption and Decrypion
        /// <summary>
        /// Splits the input into 64-byte chunks, encrypts each chunk separately and joins the
        /// outputs; 64 bytes is below the 117-byte PKCS#1 v1.5 plaintext limit of a 1024-bit key.
        /// Each output block is as long as the key modulus, 128 bytes for a 1024-bit key, which is
        /// the chunk size Decrypt expects. For 100 bytes the chunks are 64, then 36, then a 0-byte
        /// remainder that ends the loop, giving two blocks. Input shorter than 64 bytes is
        /// encrypted in one call.
        /// </summary>
        public byte[] Encrypt(ref byte[] RawBytes)
        {
            MemoryStream Buffer = new MemoryStream();
            byte[] TempBuffer = new byte[64];
            byte[] EncryptedBuffer = new byte[64];

            int CurrentPos = 0;
            int SizeToEncrypt = 0;

            if (64 > RawBytes.Length)
            {
                return gEncrypter.Encrypt(RawBytes, DoOAEPPadding);
            }

            while (true)
            {
                if (CurrentPos + 64 < RawBytes.Length)
                {
                    SizeToEncrypt = 64;
                }
                else
                {
                    SizeToEncrypt = RawBytes.Length - CurrentPos;
                    // The last chunk gets a buffer of exactly its size, so no leftover bytes from
                    // the previous chunk are encrypted. Once the input is used up this size is 0,
                    // which breaks the loop.
                    TempBuffer = new byte[SizeToEncrypt];
                }

                if (SizeToEncrypt <= 0)
                {
                    break;
                }
                for (int i = 0; i < SizeToEncrypt; i++)
                {
                    TempBuffer[i] = RawBytes[CurrentPos + i];
                }
                EncryptedBuffer = gEncrypter.Encrypt(TempBuffer, DoOAEPPadding);
                Buffer.Write(EncryptedBuffer, 0, EncryptedBuffer.Length);
                CurrentPos += SizeToEncrypt;
            }

            byte[] ReturnBuffer = Buffer.ToArray();
            Buffer.Close();

            return ReturnBuffer;
        }

        /// <summary>
        /// Mirrors Encrypt: it takes 128-byte blocks, the ciphertext size of the 1024-bit key that
        /// the parameterless RSACryptoServiceProvider creates, decrypts each one and joins the
        /// plaintexts. The input must therefore be a whole number of such blocks; 256 bytes
        /// decrypts as two blocks into at most 128 bytes of original data.
        /// </summary>
        public byte[] Decrypt(ref byte[] EncryptedBytes)
        {
            MemoryStream Buffer = new MemoryStream();
            byte[] TempBuffer = new byte[128];
            byte[] DecryptedBuffer = new byte[128];

            int CurrentPos = 0;
            int SizeToDecrypt = 0;

            if (128 > EncryptedBytes.Length)
            {
                return gDecrypter.Decrypt(EncryptedBytes, DoOAEPPadding);
            }

            while (true)
            {
                if (CurrentPos + 128 < EncryptedBytes.Length)
                {
                    SizeToDecrypt = 128;
                }
                else
                {
                    SizeToDecrypt = EncryptedBytes.Length - CurrentPos;
                    TempBuffer = new byte[SizeToDecrypt];
                }

                if (SizeToDecrypt <= 0)
                {
                    break;
                }
                for (int i = 0; i < SizeToDecrypt; i++)
                {
                    TempBuffer[i] = EncryptedBytes[CurrentPos + i];
                }
                DecryptedBuffer = gDecrypter.Decrypt(TempBuffer, DoOAEPPadding);
                Buffer.Write(DecryptedBuffer, 0, DecryptedBuffer.Length);
                CurrentPos += SizeToDecrypt;
            }

            byte[] ReturnBuffer = Buffer.ToArray();
            Buffer.Close();

            return ReturnBuffer;
        }

        #endregion Public method for Encryption and Decrypion
    }
}
