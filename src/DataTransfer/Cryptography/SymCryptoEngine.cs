/*
 * Encrypts and decrypts whole messages with one Rijndael key and IV. The key comes either from
 * GenerateKeys or, as text, from the EncryptionKeys property, which also supplies the key text to
 * send to the peer. One side generates and shares the key string, the other side assigns it, and
 * both then hold matching encryptor and decryptor transforms. The string overloads wrap the byte
 * overloads using UTF-8 and base64.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Security.Cryptography;

namespace DataTransfer.Cryptography
{
    public class SymCryptoEngine : IDisposable
    {
        private ICryptoTransform gSymEncryptor;
        private ICryptoTransform gSymDecryptor;
        private string gEncryptionKeys;

        public SymCryptoEngine()
        {
        }

        /// <summary>
        /// A new RijndaelManaged starts with a random key and IV; both are used directly and saved
        /// as key text.
        /// </summary>
        public void GenerateKeys()
        {
            RijndaelManaged SymAlg = new RijndaelManaged();
            gSymEncryptor = SymAlg.CreateEncryptor(SymAlg.Key, SymAlg.IV);
            gSymDecryptor = SymAlg.CreateDecryptor(SymAlg.Key, SymAlg.IV);
            gEncryptionKeys = GetCryptKeys(SymAlg.Key, SymAlg.IV);
        }

        public string EncryptionKeys
        {
            get { return gEncryptionKeys; }
            set { SetCryptKeys(value); }
        }

        public void Dispose()
        {
            if (!(gSymEncryptor == null))
            {
                gSymEncryptor.Dispose();
            }
            if (!(gSymDecryptor == null))
            {
                gSymDecryptor.Dispose();
            }
        }

        public string Encrypt(string RawStr)
        {
            byte[] RawBytes = System.Text.Encoding.UTF8.GetBytes(RawStr);
            byte[] EncryptedBytes = Encrypt(ref RawBytes);
            return Convert.ToBase64String(EncryptedBytes);
        }

        /// <summary>
        /// Each call encrypts the whole array as one final block with the same key and IV, so the
        /// peer can decrypt every message on its own.
        /// </summary>
        public byte[] Encrypt(ref byte[] RawBytes)
        {
            if (RawBytes == null)
            {
                return null;
            }

            return gSymEncryptor.TransformFinalBlock(RawBytes, 0, RawBytes.Length);
        }

        public string Decrypt(string RawStr)
        {
            byte[] EncryptedBytes = Convert.FromBase64String(RawStr);
            byte[] RawBytes = Decrypt(ref EncryptedBytes);
             return System.Text.Encoding.UTF8.GetString(RawBytes, 0, RawBytes.Length);
        }


        public byte[] Decrypt(ref byte[] EncryptedBytes)
        {
            if (EncryptedBytes == null)
            {
                return null;
            }

            return gSymDecryptor.TransformFinalBlock(EncryptedBytes, 0, EncryptedBytes.Length);
        }

        #region Private Methods

        /// <summary>
        /// The format is &lt;KEY&gt;, then the base64 key, then &lt;IV&gt;, then the base64 IV.
        /// </summary>
        private string GetCryptKeys(byte[] Key, byte[] IV)
        { 
            string KeyNew = Convert.ToBase64String(Key);
            string IVNew = Convert.ToBase64String(IV);
            string FullCryptKeyString = "<KEY>"+KeyNew+ "<IV>" + IVNew;
            return FullCryptKeyString;
        }

        /// <summary>
        /// Drops the five-character &lt;KEY&gt; prefix, then splits at the first '&lt;', which must
        /// begin &lt;IV&gt; because base64 contains no '&lt;'. The input must be in the
        /// GetCryptKeys form. The key text is rebuilt from the decoded values, so the getter
        /// returns the same format.
        /// </summary>
        private void SetCryptKeys(string FullKeyInfo)
        {
            FullKeyInfo = FullKeyInfo.Remove(0, "<KEY>".Length);
            int EndPos = FullKeyInfo.IndexOf("<");

            string TextKey = FullKeyInfo.Substring(0, EndPos);
            string TextIV = FullKeyInfo.Substring(EndPos + "<IV>".Length);
            RijndaelManaged SymAlg = new RijndaelManaged();
            SymAlg.Key = Convert.FromBase64String(TextKey);
            SymAlg.IV = Convert.FromBase64String(TextIV);

            gSymEncryptor = SymAlg.CreateEncryptor(SymAlg.Key, SymAlg.IV);
            gSymDecryptor = SymAlg.CreateDecryptor(SymAlg.Key, SymAlg.IV);
            gEncryptionKeys = GetCryptKeys(SymAlg.Key, SymAlg.IV);
       }
        #endregion Private Methods
    }
}
