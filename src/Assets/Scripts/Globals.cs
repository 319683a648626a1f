/// <summary>
/// Static flags and a counter that outlast scene loads, needing no instance.
/// </summary>
public class Globals
{
    public static bool LevelPassed;
    public static bool LevelFailed;
    public static bool Shake;
    public static int AdCounter;
}
