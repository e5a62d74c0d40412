using AldaRix.GameEngine.Logic;
using AldaRix.GameEngine.SilverLight;
using Server.Data;

/// <summary>
/// Time and award texts of the task windows.
/// </summary>
public static partial class UIHelper
{
    /// <summary>
    /// Seconds as "mm:ss", or "ss" under a minute, followed by unit; empty at 0 or less.
    /// </summary>
    public static string FormatSecs1(long secs, string unit)
    {
        if (secs <= 0)
        {
            return string.Empty;
        }
        return (secs >= 60 ? FormatSecsMS(secs, null) : secs.ToString("00")) + unit;
    }

    /// <summary>
    /// A row (prefab style) for each award the data gives, "name amount".
    /// </summary>
    public static void AddAwardData(ObservableCollection list, TaskAwardsData data, string style)
    {
        long[] values = { data.Experienceaward, data.YinLiangaward, data.Moneyaward, data.XingHunaward, data.BindYuanBaoaward };
        string[] names = { "Award_Exp", "Award_YinLiang", "Award_Money", "Award_XingHun", "Award_BindYuanBao" };
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i] > 0)
            {
                TextBlock row = U3DUtils.NEW<TextBlock>(style);
                row.text = Global.GetLanguagesByName(names[i]) + " " + values[i];
                list.Add(row);
            }
        }
    }
}
