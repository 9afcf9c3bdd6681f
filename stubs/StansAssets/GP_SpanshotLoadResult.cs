// Stand-in for Stan's Assets' GP_SpanshotLoadResult: the answer of a snapshot load or save.
public class GP_SpanshotLoadResult : GooglePlayResult
{
    public GP_Snapshot Snapshot;

    public GP_SpanshotLoadResult(bool isSucceeded, string message) : base(isSucceeded, message)
    {
    }
}
