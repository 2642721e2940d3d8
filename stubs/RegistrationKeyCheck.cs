// Stand-in for the vendor's registration key check, which can't be had here: it refuses every key.

namespace XMLSigner
{
    internal static class RegistrationKeyCheck
    {
        internal static bool Accepts(string productName, string productVersion, string registeredTo, string key)
        {
            return false;
        }
    }
}
