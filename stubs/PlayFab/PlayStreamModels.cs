// Stand-in for the PlayFab SDK's PlayStream enums (game server SDK, plain stand-in); src uses the types only.
namespace PlayFab.PlayStreamModels
{
    public enum LoginIdentityProvider
    {
    }

    public enum PushNotificationPlatform
    {
    }
}
