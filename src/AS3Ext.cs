/// <summary>
/// String helpers in the manner of ActionScript.
/// </summary>
public static class AS3Ext
{
    public static char charAt(string s, int index)
    {
        return index >= 0 && index < s.Length ? s[index] : '\0';
    }
}
