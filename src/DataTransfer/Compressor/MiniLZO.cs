using System;
using System.IO;
using System.IO.Compression;

namespace DataTransfer.Compressor
{
    /// <summary>
    /// The compressor used by the client and the server when the server offers compression,
    /// the compression itself is done by deflate
    /// </summary>
    public class MiniLZO : IDisposable
    {
        /// <summary>
        /// Compresses In into Out
        /// </summary>
        public void Compress(ref byte[] In, out byte[] Out)
        {
            using (MemoryStream lOutput = new MemoryStream())
            {
                using (DeflateStream lDeflate = new DeflateStream(lOutput, CompressionMode.Compress, true))
                {
                    lDeflate.Write(In, 0, In.Length);
                }
                Out = lOutput.ToArray();
            }
        }

        /// <summary>
        /// Decompresses In into Out, Out must already be sized to the uncompressed length
        /// </summary>
        public void Decompress(ref byte[] In, ref byte[] Out)
        {
            using (DeflateStream lInflate = new DeflateStream(new MemoryStream(In), CompressionMode.Decompress))
            {
                int lRead = 0;
                int lCount;
                while (lRead < Out.Length && (lCount = lInflate.Read(Out, lRead, Out.Length - lRead)) > 0)
                {
                    lRead += lCount;
                }
                if (lRead != Out.Length)
                {
                    throw new InvalidDataException("Compressed data ended after " + lRead + " of " + Out.Length + " bytes");
                }
            }
        }

        public void Dispose()
        {
        }
    }
}
