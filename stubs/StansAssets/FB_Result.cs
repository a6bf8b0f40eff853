// Stand-in for the Facebook results of Stan's Assets (sign-in service, plain stand-in): success, cancel and error of a call.
public class FB_Result
{
    public FB_Result(bool succeeded, string error)
    {
        IsSucceeded = succeeded;
        Error = error;
    }

    public bool IsSucceeded { get; private set; }
    public string Error { get; private set; }
}

public class FB_LoginResult : FB_Result
{
    public FB_LoginResult(bool succeeded, bool canceled, string error) : base(succeeded, error)
    {
        IsCanceled = canceled;
    }

    public bool IsCanceled { get; private set; }
}

public class FB_PostResult : FB_Result
{
    public FB_PostResult(bool succeeded, string postId, string error) : base(succeeded, error)
    {
        PostId = postId;
    }

    public string PostId { get; private set; }
}
