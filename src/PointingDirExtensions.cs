/// <summary>
/// Turns through Domino.PointingDir in the enum's order, Left wrapping to Up.
/// </summary>
public static class PointingDirExtensions {
    public static Domino.PointingDir Next(this Domino.PointingDir dir) {
        return (Domino.PointingDir)(((int)dir + 1) % 4);
    }
}
