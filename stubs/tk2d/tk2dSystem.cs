// Stand-in for 2D Toolkit's system settings (tk2dSystem): the current platform name.
public class tk2dSystem
{
    public static string CurrentPlatform = string.Empty;
}
