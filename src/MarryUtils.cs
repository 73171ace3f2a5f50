/*
 * Groups the wife config rows by type, picks random wives, and finds which marry event the
 * player's stage progress has unlocked. init fills wifeDict once. getRandomWife and
 * getRandomWifeId read those buckets, so init must run before them. setCurMarryId stores either a
 * given id or the id of the row that getTriggerMarryItem finds.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class MarryUtils
{
    private static readonly wifeConfig _wifeCfg = wifeConfig.getInstace();
    private static readonly marryConfig _marryCfg = marryConfig.getInstace();

    private static Dictionary<WifeType, List<wifeCell>> wifeDict = new Dictionary<WifeType, List<wifeCell>>();

    public static void init()
    {
        // A filled dictionary means init already ran, so repeat calls do nothing.
        if (wifeDict.Count > 0)
        {
            // inited
            return;
        }

        wifeDict.Add(WifeType.Unknown, new List<wifeCell>());
        wifeDict.Add(WifeType.Ugly, new List<wifeCell>());
        wifeDict.Add(WifeType.Beauty, new List<wifeCell>());
        for (int i = 100; i < 100 + _wifeCfg.RowNum; i++)
        {
            wifeCell cell = _wifeCfg.getCell(i);
            wifeDict[(WifeType)cell.type].Add(cell);
            // Every row is also added to the Unknown bucket, so the default type draws from all
            // wives.
            wifeDict[WifeType.Unknown].Add(cell);
        }
    }

    public static int getWifeIdByData(wifeCell wife)
    {
        return System.Convert.ToInt32(CSUtils.getFirstIdWithValue<string, wifeCell>(_wifeCfg.AllData, wife));
    }

    public static wifeCell getWifeData(int id)
    {
        return _wifeCfg.getCell(id);
    }

    public static bool isValidWife(int id)
    {
        return getWifeData(id) != null;
    }

    public static int getRandomWifeId()
    {
        wifeCell wife = getRandomWife();
        // Converts the drawn cell back to its key.
        return System.Convert.ToInt32(CSUtils.getFirstIdWithValue<string, wifeCell>(_wifeCfg.AllData, wife));
    }

    public static wifeCell getRandomWife(WifeType type = WifeType.Unknown)
    {
        List<wifeCell> list = wifeDict[type];
        if(list == null || list.Count == 0)
        {
            return null;
        }
        int i = CSUtils.randomInt(0, list.Count - 1);
        return list[i];
    }

    public static marryCell getTriggerMarryItem()
    {
        marryCell _marryGuide = null;
        int idBegin = 100;
        int idEnd = idBegin + _marryCfg.RowNum - 1;
        // Keeps the last row above triggerMarryId whose level has been passed. Levels 1, 3 and 6
        // with iPassStage 5 and triggerMarryId 100 give row 101.
        for (int i = idBegin; i <= idEnd; i++)
        {
            marryCell cell = _marryCfg.getCell(i);

            if (Global.gPlayerData.iPassStage >= cell.level && Global.gPlayerData.triggerMarryId < i)
            {
                _marryGuide = cell;
            }

            // The scan stops at the first row needing a higher stage, so rows after it are never
            // checked.
            if(Global.gPlayerData.iPassStage < cell.level)
            {
                break;
            }
        }

        return _marryGuide;
    }

    public static void setCurMarryId(int id = -1)
    {
        // -1 means take the id from getTriggerMarryItem, and if nothing is unlocked,
        // triggerMarryId stays unchanged.
        if(-1 == id)
        {
            marryCell marryItem = getTriggerMarryItem();
            if(marryItem != null)
            {
                id = System.Convert.ToInt32(CSUtils.getFirstIdWithValue<string, marryCell>(_marryCfg.AllData, marryItem));
            }
        }
        if(-1 != id)
        {
            Global.gPlayerData.triggerMarryId = id;
        }
    }
}
