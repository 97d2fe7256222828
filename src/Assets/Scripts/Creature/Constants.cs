/// <summary>
/// Shared constants; the one shown converts degrees to radians (π/180).
/// </summary>
public static class Constants
{
    public const float _degreesToRadians = (float)(System.Math.PI / 180.0);
}
