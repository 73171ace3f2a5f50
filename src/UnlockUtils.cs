/*
 * Finds the player's current position row, the stages left until the next position, and the
 * current house row from config tables, comparing each row's level with
 * Global.gPlayerData.iPassStage. Rows are read by string ids from "1" to RowNum in order, and each
 * scan stops at the first row not yet reached, so the scans rely on rows ascending by level.
 */
using UnityEngine;
using Config;

public class UnlockUtils
{
    private static readonly houseConfig _houseCfg = houseConfig.getInstace();
    private static readonly positionConfig _positionCfg = positionConfig.getInstace();

    /// <summary>
    /// Returns the last row whose level has been reached, or null if even the first has not.
    /// Example: with levels 0, 5 and 10 and stage 7, it returns row 2.
    /// </summary>
    public static positionCell getCurPositionData()
    {
        positionCell result = null;
        for (int i = 0; i < _positionCfg.RowNum; i++)
        {
            string csv_id = string.Format("{0:D}", i + 1);
            positionCell positionData = _positionCfg.getCell(csv_id);
            if (Global.gPlayerData.iPassStage >= positionData.level)
            {
                result = positionData;
            }
            else
            {
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns how many stages remain to the first row not yet reached; with levels 0, 5 and 10 and
    /// stage 7 that is 3, and 0 once every row is reached.
    /// </summary>
    public static int getNextJob()
    {
        int result = 0;
        for (int i = 0; i < _positionCfg.RowNum; i++)
        {
            string csv_id = string.Format("{0:D}", i + 1);
            positionCell positionData = _positionCfg.getCell(csv_id);
            if (Global.gPlayerData.iPassStage < positionData.level)
            {
                result = positionData.level - Global.gPlayerData.iPassStage;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Uses the same scan as getCurPositionData over the house table, returning null before the
    /// first house level is reached.
    /// </summary>
    public static houseCell getHouse()
    {
        houseCell result = null;
        for (int i = 0; i < _houseCfg.RowNum; i++)
        {
            string csv_id = string.Format("{0:D}", i + 1);
           houseCell houseData = _houseCfg.getCell(csv_id);
            if (Global.gPlayerData.iPassStage >= houseData.level)
            {
                result = houseData;
            }
            else
            {
                break;
            }
        }
        return result;
    }
}
