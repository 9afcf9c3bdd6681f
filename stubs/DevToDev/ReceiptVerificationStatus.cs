// Stand-in for DevToDev's ReceiptVerificationStatus: the answers of a receipt check.
namespace DevToDev
{
    public enum ReceiptVerificationStatus
    {
        VERIFICATION_OK,
        VERIFICATION_FAILED
    }
}
