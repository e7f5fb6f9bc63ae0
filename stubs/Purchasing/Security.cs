// Stand-in for Unity IAP's receipt validation (UnityEngine.Purchasing.Security) and the generated
// obfuscated store keys (GooglePlayTangle, AppleTangle). Not the real service: the tangles carry no
// key, and the validator refuses every receipt, so the game's purchase check stays in force and
// nothing passes it.
using System;
using UnityStandIn;

namespace UnityEngine.Purchasing.Security
{
    /// <summary>A purchase a validator accepted.</summary>
    public interface IPurchaseReceipt
    {
        string transactionID { get; }
        string productID { get; }
        DateTime purchaseDate { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException()
        {
        }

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
        readonly byte[] googlePublicKey;
        readonly byte[] appleRootCert;
        readonly string appBundleId;

        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            this.googlePublicKey = googlePublicKey ?? new byte[0];
            this.appleRootCert = appleRootCert ?? new byte[0];
            this.appBundleId = appBundleId;
        }

        /// <summary>
        /// Checks a Unity IAP receipt. With no store key there is nothing to check a signature
        /// against, so every receipt is refused with an IAPSecurityException.
        /// </summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string reason;
            if (string.IsNullOrEmpty(unityIAPReceipt))
            {
                reason = "The receipt is empty.";
            }
            else if (googlePublicKey.Length == 0 && appleRootCert.Length == 0)
            {
                reason = "No store key to check the receipt's signature against (bundle " + appBundleId + ").";
            }
            else
            {
                reason = "The receipt's signature does not match the store key.";
            }
            StoreStandIn.NoteRefused(reason);
            throw new IAPSecurityException(reason);
        }
    }
}
