// Stand-in for DevToDev's AntiCheat: no verification server is reached, so no receipt is verified.
using System;

namespace DevToDev
{
    public static class AntiCheat
    {
        public static void VerifyReceipt(string receipt, string signature, string publicKey, Action<ReceiptVerificationStatus> callback)
        {
            callback(ReceiptVerificationStatus.VERIFICATION_FAILED);
        }
    }
}
