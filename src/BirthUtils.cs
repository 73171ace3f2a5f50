/*
 * Loads the child and question rows into static lists, picks random entries from them, and works
 * out which birth-level reward the player qualifies for from stage progress. Config rows in all
 * three tables are read by id starting at 100. init must run before the random pickers.
 * getTriggerBirthItem and setCurBirthId both read Global.gPlayerData, and setCurBirthId writes the
 * chosen id back as triggerBirthId.
 */
using Config;
using System.Collections.Generic;
using Tools;


public class BirthUtils
{

    static readonly childConfig           _childCfg = childConfig.getInstace();
    static readonly questionConfig _questionCfg = questionConfig.getInstace();
    static readonly birthlevelConfig _birthLevelCfg = birthlevelConfig.getInstace();
    
    /// <summary>
    /// Filled only by init and never cleared, so calling init twice adds every row again.
    /// </summary>
    static List<childCell> _childArray = new List<childCell>();
    static List<questionCell> _questionArray = new List<questionCell>();



    public static void init()
    {
        // Row ids start at 100, so RowNum rows map to ids 100 through 99 + RowNum.
        for( int i = 100; i < 100 + _childCfg.RowNum; i++ )
        {
            childCell _cell = _childCfg.getCell(i);
            _childArray.Add(_cell);
        }

        for( int i = 100; i < 100 + _questionCfg.RowNum; i++ )
        {
            questionCell _cell = _questionCfg.getCell(i);
            _questionArray.Add(_cell);
        }
    }

    public static int     getChildIdByData( childCell child )
    {
        // Reverse lookup: finds the string key in AllData that holds this cell and converts it to
        // an int id.
        return System.Convert.ToInt32( CSUtils.getFirstIdWithValue<string, childCell>(_childCfg.AllData, child) );
    }

    public static childCell getChildData( int id )
    {
        return _childCfg.getCell(id);
    }

    public static bool isValidChild( int id )
    {
        childCell _cell = getChildData(id);
        return null != _cell; 
    }

    public static childCell getRandomChild( ChildType childType = ChildType.Unknown )
    {
        var _arr = _childArray;
        // Unknown keeps the full list; any other type builds a filtered copy by comparing the
        // row's int type field.
        if( ChildType.Unknown != childType )
        {
            _arr = new List<childCell>();
            for( int i = 0; i < _childArray.Count; i++ )
            {
                var _cell = _childArray[i];
                if( _cell.type == (int) childType )
                {
                    _arr.Add(_cell);

                }
            }
           
        }

        int _r = CSUtils.randomInt(0, _arr.Count - 1);
        return _arr[_r];
    }

    public static questionCell getRandomQuestion()
    {
        int _r = CSUtils.randomInt(0, _questionArray.Count - 1);
        return _questionArray[_r];
    }

    /// <summary>
    /// 获得触发宝箱生宝宝的信息
    /// </summary>
    public static birthlevelCell getTriggerBirthItem()
    {
        // Stays null when no row qualifies.
        birthlevelCell _birthCell = null;

        const int ID_OFFSET = 100;
        int _startId = ID_OFFSET;
        int _endId = _startId + _birthLevelCfg.RowNum - 1;
        // Example: levels 5, 10 and 20 at ids 100 to 102, iPassStage 12 and triggerBirthId 100. Id
        // 100 is skipped because it is not above 100, id 101 is taken, and id 102 breaks the loop,
        // so row 101 is returned.
        for( int i = _startId; i <= _endId; i++ )
        {
            var _cell = _birthLevelCfg.getCell(i);
            if( Global.gPlayerData.iPassStage >= _cell.level && Global.gPlayerData.triggerBirthId < i )
            {
                _birthCell = _cell;
            }

            // 找到最近一个满足条件的，配置数据都是按照升序存放的
            if( Global.gPlayerData.iPassStage < _cell.level )
            {
                break;
            }
        }

        return _birthCell;
    }



    public static void setCurBirthId(int id = -1)
    {
        // -1 means derive the id from getTriggerBirthItem. If nothing qualifies, the id stays -1
        // and triggerBirthId is left unchanged.
        if( -1 == id )
        {
            var _birthCell  = getTriggerBirthItem();
            if( _birthCell != null )
            {
                id = System.Convert.ToInt32( CSUtils.getFirstIdWithValue<string, birthlevelCell>(_birthLevelCfg.AllData, _birthCell) );
            }
        }

        if( -1 != id  )
        {
            Global.gPlayerData.triggerBirthId = id;
        }
    
    }


}
