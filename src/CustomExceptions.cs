/*
 * Message texts that the signing code passes to the exceptions it throws, kept in one place so
 * callers and tests compare against the same wording.
 */
namespace XMLSigner
{
    /// <summary>
    /// Messages of the exceptions thrown by the signature classes.
    /// </summary>
    internal static class CustomExceptions
    {
        internal const string XMLSignatureNoDigitalSignatures = "The XML document is not digitally signed.";
        internal const string XMLSignatureMoreThanOneSignature = "The XML document has more than one digital signature.";
        internal const string DigitalCertificateIsNotSet = "The digital signature certificate is not set.";
        /// <summary>
        /// XmlSignature throws this inside a CryptographicException when the input already holds
        /// one or more signatures.
        /// </summary>
        internal const string XMLNoMoreOneDigitalSignature = "The XML document is already digitally signed. Only one digital signature is allowed.";
    }
}
