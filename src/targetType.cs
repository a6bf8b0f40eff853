/// <summary>
/// How a target behaves; the title data gives 0, 1 or 2.
/// </summary>
public enum targetType
{
    fisso,
    movimento,
    scomparsa
}
