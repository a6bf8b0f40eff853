// Stand-in for the result types of Stan's Assets (plain stand-in): the common result and the Google Play results, named by the callers.
namespace SA.Common.Models
{
    public class Result
    {
        public Result(bool succeeded)
        {
            IsSucceeded = succeeded;
        }

        public bool IsSucceeded { get; private set; }
    }
}

// Only named in handler signatures; every Google Play call is inside #if ENABLESTORE_ANDROID.
public class GooglePlayConnectionResult
{
}

public class GP_AchievementResult
{
}
