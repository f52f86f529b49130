// Stand-in for Unity IAP's receipt validation and the store keys its tool generates into a game:
// there are no keys here, so the validator accepts no receipt: Validate always throws.
using System;

namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRoot, string appId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            throw new IAPSecurityException("No store keys here: the receipt cannot be validated");
        }
    }
}
