/// <summary>
/// String extension methods that wrap the target string in a new TintColor. Each overload passes
/// zero, one or two extra frame strings straight to the matching TintColor constructor.
/// </summary>
public static class TintColorInConsoleInDebugLog
{
    static TintColorInConsoleInDebugLog()
    {
    }

    public static TintColor Tint(this string target)
    {
        return new TintColor(target);
    }

    public static TintColor Tint(this string target, string defaultFrame)
    {
         return new TintColor(target, defaultFrame);
    }

    public static TintColor Tint(this string target, string defaultFrame, string IntervalFrame)
    {
        return new TintColor(target, defaultFrame, IntervalFrame);
    }
}
