/// <summary>
/// The two wallets: Curr1 is coins (PlayFab currency "01"), Curr2 is bucks ("02").
/// </summary>
public enum CurrencyType
{
    Curr1,
    Curr2
}
