// Stand-in for Stan's Assets' GooglePlayResult: the answer of a Play Games request.
public class GooglePlayResult
{
    public bool IsSucceeded;
    public string Message;
    public int Response;

    public GooglePlayResult(bool isSucceeded, string message)
    {
        IsSucceeded = isSucceeded;
        Message = message;
        Response = isSucceeded ? 0 : 4;
    }
}
