using System;
using System.Globalization;
using Microsoft.Win32;

namespace XMLSigner
{
    /// <summary>
    /// The trial and the registration, kept per user under Software\product\version. The trial
    /// runs 30 days from the first use; a registration counts only where the vendor's key check
    /// accepts the stored name and key.
    /// </summary>
    internal class Registration
    {
        internal static readonly bool _IS_DEFAULT_REGISTERED_ = false;

        private const int trialDays = 30;

        private readonly string productName;
        private readonly string productVersion;
        private readonly string keyPath;
        private readonly DateTime firstUse;
        private string registeredTo;
        private string registrationKey;

        public Registration(string productName, string productVersion)
        {
            this.productName = productName;
            this.productVersion = productVersion;
            this.keyPath = @"Software\" + productName + @"\" + productVersion;

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                if (key.GetValue("FirstUse") == null)
                    key.SetValue("FirstUse", DateTime.Now.ToString("o", CultureInfo.InvariantCulture));

                firstUse = DateTime.Parse((string)key.GetValue("FirstUse"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
                registeredTo = (string)key.GetValue("RegisteredTo", string.Empty);
                registrationKey = (string)key.GetValue("RegistrationKey", string.Empty);
            }
        }

        public bool IsRegistered
        {
            get { return RegistrationKeyCheck.Accepts(productName, productVersion, registeredTo, registrationKey); }
        }

        public string RegisteredTo
        {
            get { return IsRegistered ? registeredTo : string.Empty; }
        }

        public DateTime GetExpirationDate()
        {
            return firstUse.AddDays(trialDays);
        }

        /// <summary>
        /// Stores the name and the key when the vendor's key check accepts them.
        /// </summary>
        /// <returns>False for a refused key.</returns>
        public bool Register(string registeredTo, string key)
        {
            if (!RegistrationKeyCheck.Accepts(productName, productVersion, registeredTo, key))
                return false;

            using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(keyPath))
            {
                registryKey.SetValue("RegisteredTo", registeredTo);
                registryKey.SetValue("RegistrationKey", key);
            }
            this.registeredTo = registeredTo;
            this.registrationKey = key;
            return true;
        }
    }
}
