/*
 * Declares the callback that receives buffered data one block at a time, identified by a block
 * number and a slice of a byte array.
 */
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using System.Runtime.CompilerServices;
using static Org.BouncyCastle.Crypto.Engines.SM2Engine;
using System.Xml.Serialization;

namespace App.Buffering
{
    internal interface IBlockProcessor
    {
        /// <summary>
        /// Only buffer[offset] up to buffer[offset + count - 1] belong to this block; nothing here
        /// checks those bounds.
        /// </summary>
        void ProcessBlock(int blockNumber, byte[] buffer, int offset, int count);
    }
}
