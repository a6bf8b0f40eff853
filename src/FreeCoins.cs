/*
 * Holds a coin quantity and a time, with a shared static instance that is null until assigned.
 */
using UnityEngine;

public class FreeCoins
{
    public int quantity = 100;
    public int time = 360;
    public static FreeCoins freeCoin;

    public FreeCoins()
    {
        quantity = 100;
        time = 360;
    }

    public FreeCoins(int _quantity,int _time)
    {
        quantity = _quantity;
        time = _time;
    }
}
