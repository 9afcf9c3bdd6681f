// Stand-in for Stan's Assets' GP_ConnectionResultCode: why a sign-in attempt ended.
public enum GP_ConnectionResultCode
{
    SUCCESS = 0,
    CANCELED = 13
}
