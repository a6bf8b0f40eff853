// Stand-in for NGUI's UIGrid (UI library, small working replacement).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Alphabetic,
    }

    public float cellWidth = 200f;
    public float cellHeight = 200f;
    // Cells on a line before the next line starts; 0 puts every cell on one line.
    public int maxPerLine = 0;
    public Sorting sorting = Sorting.None;
    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }

    /// <summary>
    /// Always lays cells out horizontally from the first cell's corner, while NGUI's UIGrid also
    /// offers a vertical arrangement and a pivot.
    /// </summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> cells = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                cells.Add(child);
            }
        }
        if (sorting == Sorting.Alphabetic)
        {
            cells = cells.OrderBy(t => t.name, StringComparer.Ordinal).ToList();
        }
        int x = 0;
        int y = 0;
        foreach (Transform cell in cells)
        {
            cell.localPosition = new Vector3(x * cellWidth, -y * cellHeight, cell.localPosition.z);
            x++;
            if (maxPerLine > 0 && x >= maxPerLine)
            {
                x = 0;
                y++;
            }
        }
    }
}
