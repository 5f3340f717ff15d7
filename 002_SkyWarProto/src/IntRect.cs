using System;

/// <summary>
/// A rectangle of grid cells: x and y are the first cell, width and height count cells, so the
/// cells run from x to x + width - 1.
/// </summary>
public struct IntRect
{
    public static readonly IntRect Zero = new IntRect(0, 0, 0, 0);

    public int x;
    public int y;
    public int width;
    public int height;

    public IntRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public bool Contains(int px, int py)
    {
        return px >= x && px < x + width && py >= y && py < y + height;
    }

    public bool Contains(IntVector2 p)
    {
        return Contains(p.x, p.y);
    }

    /// <summary>
    /// Calls action with every cell, row by row.
    /// </summary>
    public void Iterate(Action<int, int> action)
    {
        for (int j = y; j < y + height; j++)
        {
            for (int i = x; i < x + width; i++)
            {
                action(i, j);
            }
        }
    }

    /// <summary>
    /// The common cells of a and b; intersected is false (and the result Zero) when they share none.
    /// </summary>
    public static IntRect Intersect(IntRect a, IntRect b, out bool intersected)
    {
        int left = Math.Max(a.x, b.x);
        int bottom = Math.Max(a.y, b.y);
        int right = Math.Min(a.x + a.width, b.x + b.width);
        int top = Math.Min(a.y + a.height, b.y + b.height);
        intersected = left < right && bottom < top;
        return intersected ? new IntRect(left, bottom, right - left, top - bottom) : Zero;
    }

    public override string ToString()
    {
        return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")";
    }
}
