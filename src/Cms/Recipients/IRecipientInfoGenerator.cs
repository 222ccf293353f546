/*
 * Defines the contract for building one recipient's entry in an encrypted message: given the
 * content-encryption key and a random source, an implementation returns the RecipientInfo through
 * which that recipient can unwrap the key.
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

namespace App.Cms.Recipients
{
    /// <summary>
    /// Randomness comes from the caller's SecureRandom, not from one the implementation creates, so
    /// the caller chooses the source used when the key is wrapped.
    /// </summary>
    internal interface IRecipientInfoGenerator
    {
        // Generates a RecipientInfo
        Org.BouncyCastle.Asn1.Cms.RecipientInfo Generate(Org.BouncyCastle.Crypto.Parameters.KeyParameter contentEncryptionKey, Org.BouncyCastle.Security.SecureRandom random);
    }
}
