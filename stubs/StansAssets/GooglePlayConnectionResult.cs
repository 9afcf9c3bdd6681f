// Stand-in for Stan's Assets' GooglePlayConnectionResult: the answer of a sign-in attempt.
public class GooglePlayConnectionResult
{
    public bool IsSuccess;
    public GP_ConnectionResultCode code;
    public bool HasResolution;
}
