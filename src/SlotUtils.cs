/*
 * Picks slot items by weight from slotConfig rows numbered from 100 and loads their sprites from
 * the slot atlas. The first getRandomItem call builds the cached item, id and weight lists, the
 * weight total and the sprite list, and later calls reuse them. Items of type -1 are left out of
 * the sprite list and redrawn by the valid-item helpers. getRandValidSlotSpriteFrames returns null
 * until some random item has been drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Config;

public class SlotUtils
{

    public static int continueSlotEmptyNum = 0;

    private static readonly slotConfig _slotCfg = slotConfig.getInstace();
    private static List<slotCell> _itemArray;
    private static List<Sprite> _slotImgArray;
    private static List<int> itemIdArray;
    private static List<int> itemWeightArray;
    private static int totalWeights = 0;

    private static void initSlotItemInfo()
    {
        _itemArray = new List<slotCell>();
        itemIdArray = new List<int>();
        itemWeightArray = new List<int>();

        var array = _itemArray;
        var idArray = itemIdArray;
        var weightArray = itemWeightArray;

        // Rows are read with ids 100 through 99 + RowNum, so the config needs consecutive ids
        // starting at 100.
        for (int id = 100; id < 100 + _slotCfg.RowNum; ++id)
        {
            int index = id;

            var item = _slotCfg.getCell(index);
            array.Add(item);
            idArray.Add(index);
            weightArray.Add(item.weight);
        }

        int totalWeights_ = 0;
        for (int i = 0; i < weightArray.Count; i++)
        {
            totalWeights_ += weightArray[i];
        }
        totalWeights = totalWeights_;
    }

    private static void updateAllSlotImgs()
    {
        _slotImgArray = new List<Sprite>();
        for (int i = 0; i < itemIdArray.Count; ++i)
        {
            int id = itemIdArray[i];
            slotCell item = _slotCfg.getCell(id);
            if (item.type != -1)
            {
                _slotImgArray.Add(getSlotSpriteFrame(item));
            }
        }
    }

    public static slotCell getItemData(int id)
    {
        return _slotCfg.getCell(id);
    }

    public static slotCell getRandomItem()
    {
        if (_itemArray == null)
        {
            initSlotItemInfo();
            updateAllSlotImgs();
        }

        int selId = -1;

        //select item through weight
        int rndValue = (int)CSUtils.randomFloat(0, totalWeights);

        // Each item claims a run of roll values as long as its weight: weights 5, 3 and 2 map
        // rolls 0-4, 5-7 and 8-9 to the three ids. If nothing matches, selId stays -1 and that id
        // is looked up.
        int weightSum = 0;
        for (int i = 0; i < itemWeightArray.Count; ++i)
        {
            weightSum += itemWeightArray[i];
            if (rndValue < weightSum)
            {
                selId = itemIdArray[i];
                break;
            }
        }
        return getItemData(selId);
    }

    /// <summary>
    /// 随机可消除的插槽
    /// </summary>
    /// <returns></returns>
    public static slotCell getRandomValidSlotItem()
    {
        slotCell item = getRandomItem();

        // Finishes only if some row has a positive weight and a type other than -1.
        while (item.type == -1)
            item = getRandomItem();

        return item;
    }

    public static Sprite getSlotSpriteFrame(slotCell item)
    {
        if (item == null)
        {
            return null;
        }

        // D2 pads the image number to two digits, so slotImg 3 loads UIAtlas/slot/03.
        string slotImgPath = string.Format("{0:S}{1:D2}", "UIAtlas/slot/", item.slotImg);
        return Game.ResourceMgr.LoadSprite(slotImgPath);
    }

    public static Sprite getRandomSlotSpriteFrame()
    {
        slotCell item = getRandomItem();

        while (item.type == -1)
            item = getRandomItem();

        return getSlotSpriteFrame(item);
    }

    /// <summary>
    /// 随机可消除的插槽
    /// </summary>
    /// <returns></returns>
    public static List<Sprite> getRandValidSlotSpriteFrames(int count = 1)
    {
        if (_slotImgArray == null || _slotImgArray.Count == 0)
        {
            return null;
        }

        return CSUtils.randomArrayItems(_slotImgArray, count);
    }
}
