/*
 * Integer grid cell used as a dictionary key for board squares, printed as "(x, y)".
 */
using UnityEngine;

public struct Coords {
    public int x;
    public int y;
    public static Coords Get(int x, int y) {
        Coords c = new Coords();
        c.x = x;
        c.y = y;
        return c;
    }
    public override string ToString() {
        return string.Format("({0}, {1})", x, y);
    }
}
