/*
 * Static lookups over the judge-unlock, judge-type, livestock and property config tables.
 * isVisibleJudge picks the unlock row the player's stage progress has reached. changeJudgeLevel
 * maps that row back to its id and stores it as the player's judge level.
 */
using UnityEngine;
using Config;

public class JudgeUtils
{
    private static readonly judgeUnlockConfig _judgeUnlockCfg = judgeUnlockConfig.getInstace();
    private static readonly judgeTypeConfig _judgeTypeCfg = judgeTypeConfig.getInstace();
    private static readonly livestockConfig _liveStockCfg = livestockConfig.getInstace();
    private static readonly propertyConfig _propertyCfg = propertyConfig.getInstace();

    public static void init()
    {
    }

    public static judgeUnlockCell isVisibleJudge()
    {
        judgeUnlockCell visibleJudge = null;
        // Reads ids 100 through 100+RowNum-1, and later matches overwrite earlier ones, so the
        // highest qualifying id wins: with judgeLevel 101 and rows 100 to 103 all reached, row 103
        // is returned.
        for (int i = 100; i < 100 + _judgeUnlockCfg.RowNum; i++)
        {
            judgeUnlockCell cell = _judgeUnlockCfg.getCell(i);

            if (Global.gPlayerData.iPassStage >= cell.level && Global.gPlayerData.judgeLevel < i)
            {
                visibleJudge = cell;
            }
        }

        return visibleJudge;
    }

    public static void changeJudgeLevel(judgeUnlockCell data_)
    {
        // Finds the string key under which this cell sits in AllData and converts it to int.
        int id = System.Convert.ToInt32(CSUtils.getFirstIdWithValue<string, judgeUnlockCell>(_judgeUnlockCfg.AllData, data_));
        Global.gPlayerData.setJudgeLevel(id);
    }

    public static judgeTypeCell getJudgeTypeData(int id)
    {
        return _judgeTypeCfg.getCell(id);
    }

    public static string getLiveStockName(int id)
    {
        livestockCell cell = _liveStockCfg.getCell(id);
        if(cell == null)
        {

            // A missing id yields an empty string rather than null.
            return "";
        }
        return cell.name;
    }

    public static string getPropertyName(int id)
    {
        propertyCell cell = _propertyCfg.getCell(id);
        if (cell == null)
        {

            return "";
        }
        return cell.name;
    }
}
