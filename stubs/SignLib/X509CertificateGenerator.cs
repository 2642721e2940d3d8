// Stand-in for the commercial SignLib library: the self-signed certificate generator that
// FrmCreateCert calls, with the real work handed on to BouncyCastle.
using System;
using System.Collections.Generic;
using System.IO;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace SignLib
{
    public enum KeySize
    {
        RSA_1024_Bits = 1024,
        RSA_2048_Bits = 2048
    }

    public enum SignatureAlgorithm
    {
        SHA1RSA,
        SHA256RSA,
        SHA512RSA
    }
}

namespace SignLib.Certificates
{
    public enum SubjectType
    {
        C,
        E_MailAddress,
        Title,
        OU,
        O,
        CN
    }

    // The values are the key usage bits of X.509.
    public enum CertificateKeyUsage
    {
        DigitalSignature = KeyUsage.DigitalSignature,
        DataEncipherment = KeyUsage.DataEncipherment,
        KeyAgreement = KeyUsage.KeyAgreement
    }

    public class CertificateExtensions
    {
        internal int keyUsage;

        public void AddKeyUsage(CertificateKeyUsage usage)
        {
            keyUsage |= (int)usage;
        }
    }

    public class X509CertificateGenerator
    {
        private static readonly DerObjectIdentifier[] subjectOids =
            { X509Name.C, X509Name.EmailAddress, X509Name.T, X509Name.OU, X509Name.O, X509Name.CN };

        private readonly string serialNumber;
        private readonly List<DerObjectIdentifier> subjectTypes = new List<DerObjectIdentifier>();
        private readonly List<string> subjectValues = new List<string>();

        public X509CertificateGenerator(string serialNumber)
        {
            this.serialNumber = serialNumber;
            KeySize = KeySize.RSA_2048_Bits;
            SignatureAlgorithm = SignatureAlgorithm.SHA256RSA;
            ValidFrom = DateTime.Now;
            ValidTo = ValidFrom.AddYears(1);
            Extensions = new CertificateExtensions();
        }

        public KeySize KeySize { get; set; }
        public SignatureAlgorithm SignatureAlgorithm { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
        public CertificateExtensions Extensions { get; private set; }

        public void AddToSubject(SubjectType type, string value)
        {
            subjectTypes.Add(subjectOids[(int)type]);
            subjectValues.Add(value);
        }

        /// <summary>
        /// Returns a DER-encoded PKCS#12 file with the new key and its self-signed certificate.
        /// </summary>
        public byte[] GenerateCertificate(string password, bool isCertificateAuthority)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator keyGenerator = new RsaKeyPairGenerator();
            keyGenerator.Init(new KeyGenerationParameters(random, (int)KeySize));
            // Mono's certificate store (certmgr -importKey) loses a private key whose numbers are
            // shorter than the key's length, so such a key is drawn again.
            AsymmetricCipherKeyPair keys;
            do
            {
                keys = keyGenerator.GenerateKeyPair();
            }
            while (!HasFullLengthNumbers((RsaPrivateCrtKeyParameters)keys.Private));

            X509Name subject = new X509Name(subjectTypes, subjectValues);
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(serialNumber, 16));
            generator.SetIssuerDN(subject);
            generator.SetSubjectDN(subject);
            generator.SetNotBefore(ValidFrom.ToUniversalTime());
            generator.SetNotAfter(ValidTo.ToUniversalTime());
            generator.SetPublicKey(keys.Public);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(isCertificateAuthority));
            if (Extensions.keyUsage != 0)
                generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(Extensions.keyUsage));

            string algorithm = SignatureAlgorithm.ToString().Replace("RSA", "WITHRSA");
            X509Certificate certificate = generator.Generate(new Asn1SignatureFactory(algorithm, keys.Private, random));

            Pkcs12Store store = new Pkcs12StoreBuilder().SetUseDerEncoding(true).Build();
            store.SetKeyEntry("certificate", new AsymmetricKeyEntry(keys.Private),
                new[] { new X509CertificateEntry(certificate) });
            using (MemoryStream pfx = new MemoryStream())
            {
                store.Save(pfx, password.ToCharArray(), random);
                return pfx.ToArray();
            }
        }

        private static bool HasFullLengthNumbers(RsaPrivateCrtKeyParameters key)
        {
            int length = (key.Modulus.BitLength + 7) / 8;
            if ((key.Exponent.BitLength + 7) / 8 != length)
                return false;
            foreach (BigInteger number in new[] { key.P, key.Q, key.DP, key.DQ, key.QInv })
            {
                if ((number.BitLength + 7) / 8 != length / 2)
                    return false;
            }
            return true;
        }
    }
}
