using System.Collections.Generic;

/// <summary>
/// History of the main-menu pages, from the main page to the page on screen (the last entry).
/// </summary>
public class NavigationController
{
    public static NavigationController Instance = new NavigationController();

    public List<navPosition> ListaDiNavigazione = new List<navPosition>();

    /// <summary>
    /// Records the page now shown. A page already in the history cuts it back to that page, so
    /// the main page starts it again.
    /// </summary>
    public void setPosition(navPosition _Position)
    {
        int index = ListaDiNavigazione.IndexOf(_Position);
        if (index >= 0)
            ListaDiNavigazione.RemoveRange(index + 1, ListaDiNavigazione.Count - index - 1);
        else
            ListaDiNavigazione.Add(_Position);
    }

    /// <summary>
    /// Steps back: drops the page on screen and gives the one before it, the main page when
    /// there is none.
    /// </summary>
    public navPosition getPosition()
    {
        if (ListaDiNavigazione.Count > 0)
            ListaDiNavigazione.RemoveAt(ListaDiNavigazione.Count - 1);
        if (ListaDiNavigazione.Count == 0)
            ListaDiNavigazione.Add(navPosition.main);
        return ListaDiNavigazione[ListaDiNavigazione.Count - 1];
    }
}
