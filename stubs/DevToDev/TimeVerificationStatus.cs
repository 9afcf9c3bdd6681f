// Stand-in for DevToDev's TimeVerificationStatus: the answer of a device-time check.
namespace DevToDev
{
    public enum TimeVerificationStatus
    {
    }
}
