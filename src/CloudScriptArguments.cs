/// <summary>
/// Arguments of the CloudScript calls (FunctionParameter); the server functions read them by
/// these property names.
/// </summary>
public class en<T1, T2>
{
    public T1 numberofspin { get; private set; }
    public T2 playerId { get; private set; }

    public en(T1 numberofspin, T2 playerId)
    {
        this.numberofspin = numberofspin;
        this.playerId = playerId;
    }
}

public class eo<T1, T2>
{
    public T1 playerId { get; private set; }
    public T2 point { get; private set; }

    public eo(T1 playerId, T2 point)
    {
        this.playerId = playerId;
        this.point = point;
    }
}

public class ep<T>
{
    public T playerId { get; private set; }

    public ep(T playerId)
    {
        this.playerId = playerId;
    }
}

public class eq<T>
{
    public T tournamentId { get; private set; }

    public eq(T tournamentId)
    {
        this.tournamentId = tournamentId;
    }
}
