/*
 * Fills one house-list row: Init caches its texts once, then updateItem(index) reads the house
 * config row keyed by index+1 and shows its id, name and unlock state against the player's passed
 * stages.
 */
using System;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class HouseItem : ItemCell
{
    private Image _houseIcon;
    private Text _textId;
    private Text _textName;
    private Text _textDesc;
    Color _originColor;
    public override void Init(GameObject go)
    {
        base.Init(go);
        _houseIcon = transform.Find("Icon").GetComponent<Image>();
        _textId = transform.Find("text_Id").GetComponent<Text>();
        _textName = transform.Find("text_name").GetComponent<Text>();
        _textDesc = transform.Find("txt_desc").GetComponent<Text>();
        // Saved so a locked row can undo the green an earlier update left on this text.
        _originColor = _textDesc.color;
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        // Index 0 looks up "1"; a missing key leaves the row's old texts in place.
        var houseId = String.Format("{0:D}", index+1);
        houseCell housecell = houseConfig.getInstace().getCell(houseId);
        if (housecell != null)
        {
            _textId.text = houseId;
            _textName.text = housecell.housename;
            if (Global.gPlayerData.iPassStage >= housecell.level)
            {
                _textDesc.text = "已解锁";
                _textDesc.color = new Color(71.0f/255, 170.0f / 255, 57.0f / 255, 1);
            }
            else
            {
                // D2 pads the level, so level 5 shows as "05".
                _textDesc.text = string.Format("{0:S}{1:D2}{2:S}", "完成", housecell.level, "关解锁");
                _textDesc.color = _originColor;
            }
        }

    }
}
