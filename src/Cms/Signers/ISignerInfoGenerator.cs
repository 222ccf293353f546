/*
 * Defines how a signer's entry is produced once the content has already been hashed: the caller
 * supplies content type, digest algorithm and the resulting digest, and gets back a SignerInfo.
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

namespace App.Cms.Signers
{
    /// <summary>
    /// Hashing happens before Generate is called, so calculatedDigest must come from the algorithm
    /// named by digestAlgorithm, because a SignerInfo records both together.
    /// </summary>
    internal interface ISignerInfoGenerator
    {
        // Produce a SignerInfo
        Org.BouncyCastle.Asn1.Cms.SignerInfo Generate(Org.BouncyCastle.Asn1.DerObjectIdentifier contentType, Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier digestAlgorithm, byte[] calculatedDigest);
    }
}
