/*
 * Holds shared references to the player data and the scene and pool managers, plus the chosen
 * display language and font. Init must run once, after GameRoot has its player data, since it
 * copies that reference. Text lookups read the language table and pick the Chinese or English
 * column from the stored language.
 */
using Config;
using UnityEngine;

public static class Global
{
    public static PlayerData gPlayerData;
    public static SceneMgr gSceneMgr;
    public static PoolHelper gPoolMgr;
    static SystemLanguage curLanguage;
    static Font CurFont;

    public static void Init()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;/// 保持常亮不熄屏

        // This copies the reference, so Global.gPlayerData and GameRoot's gPlayerData are the same
        // object.
        gPlayerData = GameRoot.Inst.gPlayerData;
        gSceneMgr = SceneMgr.Inst;
        gPoolMgr = PoolHelper.Inst;
        // All Chinese variants collapse to SystemLanguage.Chinese with the zh font. French and
        // Russian are recorded as themselves but use the en font, and any other language becomes
        // English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
            case SystemLanguage.Chinese:
                {
                    curLanguage = SystemLanguage.Chinese;
                    CurFont = Resources.Load("Font/zhFonts", typeof(Font))as Font;
                }
                break;
            case SystemLanguage.French:
                {
                    curLanguage = SystemLanguage.French;
                    CurFont = Resources.Load("Font/enFonts", typeof(Font))as Font;
                }
                break;
            case SystemLanguage.Russian:
                {
                    curLanguage = SystemLanguage.Russian;
                    CurFont = Resources.Load("Font/enFonts", typeof(Font))as Font;
                }
                break;
            default:
                {
                    curLanguage = SystemLanguage.English;
                    CurFont = Resources.Load("Font/enFonts", typeof(Font))as Font;
                }
                break;
        }
    }

    /// <summary>
    /// Any language other than Chinese reads the English column, including French and Russian.
    /// </summary>
    public static string GetLanguageText(string key)
    {
        if (curLanguage == SystemLanguage.Chinese) {
            return languageConfig.getInstace().getCell(key).Chinese;
        } else {
            return languageConfig.getInstace().getCell(key).English;
        }
    }

    /// <summary>
    /// Used as an extension on a UI Text. If the key has no entry, or needReadLanCfg is false, the
    /// key itself is displayed. formatStr fills the {0} slot. Example: a value of "Lv {0}" with
    /// formatStr "5" shows "Lv 5".
    /// </summary>
    public static void SetText(this UnityEngine.UI.Text text, string key, string formatStr = null, bool needReadLanCfg = true)
    {
        string value = key;
        languageCell cell = languageConfig.getInstace().getCell(key);
        if (needReadLanCfg && cell != null) {
            // Only the Chinese and English columns are read. Russian, English and French all map
            // to English.
            if (curLanguage == SystemLanguage.Chinese) {
                value = cell.Chinese;
            } else if (curLanguage == SystemLanguage.Russian) {
                value = cell.English;
            } else if (curLanguage == SystemLanguage.English) {
                value = cell.English;
            } else if (curLanguage == SystemLanguage.French) {
                value = cell.English;
            }
        }
        if (formatStr != null) {
            text.text = string.Format(value, formatStr);
        } else {
            text.text = value;
        }
    }

}
