/// <summary>
/// Sight category of a weapon and of a scenario: iron sights, ACOG or telescopic.
/// </summary>
public enum CategoryMode
{
    iron,
    acog,
    tele
}
