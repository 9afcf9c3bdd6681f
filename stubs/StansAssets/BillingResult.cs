// Stand-in for Stan's Assets' BillingResult: the answer of a billing request.
public class BillingResult
{
    internal const int OK = 0;
    internal const int ERROR = 6;

    public int Response;
    public string Message;
    public GooglePurchaseTemplate Purchase;

    public BillingResult(int response, string message)
    {
        Response = response;
        Message = message;
    }

    public bool IsSuccess
    {
        get { return Response == OK; }
    }
}
