/// <summary>
/// Turning directions for Ring.setDirection. Rings and blurs start at -1, so CW turns the other way.
/// </summary>
public static class direction
{
    public const int CW = 1;
}
