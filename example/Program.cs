/*
 * The example caller: implements the three contracts on BouncyCastle and runs them over a text.
 */
using System;
using System.Text;
using App.Buffering;
using App.Cms.Recipients;
using App.Cms.Signers;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509.Extension;
using CmsAttribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace App.Example
{
    /// <summary>
    /// Feeds each block into a SHA-256 digest and prints it as UTF-8 text.
    /// </summary>
    internal class DigestingBlockProcessor(Sha256Digest digest) : IBlockProcessor
    {
        /// <summary>
        /// The digest sees the exact bytes of each block, but the printed text is decoded block by
        /// block, so a multi-byte UTF-8 character that Main splits across two 8-byte blocks prints
        /// as replacement characters in both lines.
        /// </summary>
        public void ProcessBlock(int blockNumber, byte[] buffer, int offset, int count)
        {
            digest.BlockUpdate(buffer, offset, count);
            Console.WriteLine($"block {blockNumber}: {Encoding.UTF8.GetString(buffer, offset, count)}");
        }
    }

    /// <summary>
    /// Signs content-type and message-digest attributes with the signer's RSA key.
    /// </summary>
    internal class RsaSignerInfoGenerator(AsymmetricCipherKeyPair signer) : ISignerInfoGenerator
    {
        /// <summary>
        /// The signature covers only the DER encoding of the two signed attributes; the content
        /// reaches it through the message-digest attribute, so calculatedDigest must be the
        /// content's digest under digestAlgorithm.
        /// </summary>
        public SignerInfo Generate(DerObjectIdentifier contentType, AlgorithmIdentifier digestAlgorithm, byte[] calculatedDigest)
        {
            var signedAttrs = new DerSet(
                new CmsAttribute(CmsAttributes.ContentType, new DerSet(contentType)),
                new CmsAttribute(CmsAttributes.MessageDigest, new DerSet(new DerOctetString(calculatedDigest))));
            ISigner rsa = SignerUtilities.InitSigner("SHA256withRSA", true, signer.Private, null);
            rsa.BlockUpdate(signedAttrs.GetDerEncoded());
            // The signer is identified by a subject key identifier derived from its public key, so
            // a verifier can match the entry by recomputing that identifier from the key it holds.
            var sid = new SignerIdentifier(X509ExtensionUtilities.CreateSubjectKeyIdentifier(signer.Public));
            // The declared signature algorithm, sha256WithRSAEncryption with NULL parameters,
            // matches the "SHA256withRSA" signer used above; unsigned attributes are left absent.
            return new SignerInfo(sid, digestAlgorithm, signedAttrs,
                new AlgorithmIdentifier(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance),
                new DerOctetString(rsa.GenerateSignature()), (Asn1Set)null);
        }
    }

    /// <summary>
    /// Wraps the content-encryption key for the recipient's RSA key with RSA-OAEP.
    /// </summary>
    internal class RsaRecipientInfoGenerator(AsymmetricKeyParameter recipient) : IRecipientInfoGenerator
    {
        public RecipientInfo Generate(KeyParameter contentEncryptionKey, SecureRandom random)
        {
            // The caller's random source pads the wrapped key
            var wrapper = new Asn1KeyWrapper("RSA/NONE/OAEPWITHSHA256ANDMGF1PADDING", new ParametersWithRandom(recipient, random));
            // The recipient is identified by a subject key identifier derived from the key that
            // wraps the CEK, so the holder of the matching private key can find this entry.
            var rid = new RecipientIdentifier(X509ExtensionUtilities.CreateSubjectKeyIdentifier(recipient));
            // The wrapper's own algorithm details, OAEP with its parameters, go into the recipient
            // info, so an unwrapper can rebuild the same settings from it.
            return new RecipientInfo(new KeyTransRecipientInfo(rid, (AlgorithmIdentifier)wrapper.AlgorithmDetails,
                new DerOctetString(wrapper.Wrap(contentEncryptionKey.GetKey()).Collect())));
        }
    }

    /// <summary>
    /// Runs the three contracts over the text given as the one argument.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Example TEXT");
                return 1;
            }
            var random = new SecureRandom();
            var keys = new RsaKeyPairGenerator();
            keys.Init(new KeyGenerationParameters(random, 2048));
            // Both 2048-bit pairs come from the same generator, but the signer and recipient keys
            // are separate.
            AsymmetricCipherKeyPair signerKeys = keys.GenerateKeyPair(), recipientKeys = keys.GenerateKeyPair();

            var digest = new Sha256Digest();
            IBlockProcessor blocks = new DigestingBlockProcessor(digest);
            byte[] text = Encoding.UTF8.GetBytes(args[0]);
            // Each block is at most 8 bytes, and the last one takes what remains: a 20-byte text
            // gives blocks 0, 1 and 2 at offsets 0, 8 and 16, with counts 8, 8 and 4. An empty
            // argument runs no blocks, so the hash is that of empty input.
            for (int block = 0, offset = 0; offset < text.Length; block++, offset += 8)
                blocks.ProcessBlock(block, text, offset, Math.Min(8, text.Length - offset));
            byte[] hash = DigestUtilities.DoFinal(digest);

            ISignerInfoGenerator signers = new RsaSignerInfoGenerator(signerKeys);
            SignerInfo signerInfo = signers.Generate(CmsObjectIdentifiers.Data, new AlgorithmIdentifier(NistObjectIdentifiers.IdSha256), hash);
            // Verification repeats the signing input, the DER-encoded signed attributes, with the
            // signer's public key.
            ISigner verifier = SignerUtilities.InitSigner("SHA256withRSA", false, signerKeys.Public, null);
            verifier.BlockUpdate(signerInfo.SignedAttrs.GetDerEncoded());
            Console.WriteLine($"SHA-256 {Convert.ToHexStringLower(hash)}, signature verifies: {verifier.VerifySignature(signerInfo.Signature.GetOctets())}");

            // 16 random bytes give a 128-bit content-encryption key.
            byte[] contentKey = new byte[16];
            random.NextBytes(contentKey);
            IRecipientInfoGenerator recipients = new RsaRecipientInfoGenerator(recipientKeys.Public);
            var keyTrans = KeyTransRecipientInfo.GetInstance(recipients.Generate(new KeyParameter(contentKey), random).Info);
            byte[] wrapped = keyTrans.EncryptedKey.GetOctets();
            AlgorithmIdentifier oaep = keyTrans.KeyEncryptionAlgorithm;
            // The unwrapper is built from the OID and parameters read back from the recipient
            // info, so it undoes the wrap with the OAEP settings recorded there.
            byte[] unwrapped = new Asn1KeyUnwrapper(oaep.Algorithm, oaep.Parameters, recipientKeys.Private).Unwrap(wrapped, 0, wrapped.Length).Collect();
            Console.WriteLine($"recipient unwraps the key: {contentKey.AsSpan().SequenceEqual(unwrapped)}");
            return 0;
        }
    }
}
