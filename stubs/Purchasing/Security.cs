// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and the generated
// obfuscated store keys (GooglePlayTangle, AppleTangle). Not the real service: the tangles carry no
// key, and the validator refuses every receipt, so the game's purchase check stays in force and
// nothing passes it.
using System;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>A purchase a validator accepted.</summary>
    public interface IPurchaseReceipt
    {
        DateTime purchaseDate { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    /// <summary>The Google Play public key the project was built with: none here.</summary>
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    /// <summary>The Apple root certificate the project was built with: none here.</summary>
    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public class CrossPlatformValidator
    {
        readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.appBundleId = appBundleId;
        }

        /// <summary>
        /// Checks a Unity IAP receipt. The tangles carry no store key to check a signature against,
        /// so every receipt is refused with an IAPSecurityException.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (string.IsNullOrEmpty(unityIAPReceipt))
            {
                throw new IAPSecurityException("The receipt is empty.");
            }
            throw new IAPSecurityException("No store key to check the receipt's signature against (bundle " + appBundleId + ").");
        }
    }
}
