/*
 * A scroll-list entry shared by the template and stage manager pages; Init checks which page is
 * visible, and that choice steers both drawing and click routing. On the template page updateItem
 * draws the template at its index as a 9x9 miniature of red blocks, one per occupied cell. A click
 * plays a sound and goes to the matching GameEvents handler, which selects the item in its list,
 * and setSelect shows or hides the selection image.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class EditorPreviewItem : ItemCell
{
    float imgWdith = 28;
    float imgHeight = 28;

    private GameObject _baseNode;
    private Image _selectImg;
    private bool _isTplPage;
    public override void Init(GameObject go)
    {
        base.Init(go);        
        _baseNode = transform.Find("baseNode").gameObject;
        _selectImg = transform.Find("selectImg").GetComponent<Image>();
        // Checked once in Init, so an item keeps the page type it had when it was created.
        _isTplPage = PageMgr.isPageVisible<EditorTplManager>();

        RegistBgClick(onBgClick);
    }

    private void RegistBgClick(System.Action<string> onClick)
    {
        Button uibtn = null;
        if (transform != null)
        {
            uibtn = transform.GetComponent<Button>();
            if (uibtn == null)
            {
                // An item without a Button gets no click handling.
                return;
            }
            uibtn.onClick.AddListener(delegate () { SoundMgr.Inst.PlaySound("button");onClick(""); });
        }
    }

    public override void updateItem(int index)
    {
        base.updateItem(index);
        if (_isTplPage)
        { 
            initTplLayoutPreview(index);
        }
    }

    public override void setSelect(bool selected)
    {
        base.setSelect(selected);
        updateSelectState();
    }

    private void initTplLayoutPreview(int index)
    {
        LayoutTplItem tplConfig = LayoutTplUtil.getTplConfigInOrder(index);
        if (tplConfig != null)
        {
            var posWordList = LayoutTplUtil.convertTplToStageIdiomLayout(tplConfig);
            initStageGrid(posWordList);
        }
    }

    private void initStageGrid(List<LayoutIdiomItem> idiomLayout)
    {
        List<IdiomPosWord> allList = null;
        for (int i = 0; i < idiomLayout.Count; i++)
        {
            var item = idiomLayout[i];
            // Collects the cells each idiom covers, including cells it shares with other idioms.
            var wordList = EditorlUtil.getExistWordsInGridPos(idiomLayout, item, true);
            if (allList == null)
            {
                allList = wordList;
            }
            else
            {
                allList.AddRange(wordList);
            }  
        }
        // Crossing idioms share cells; duplicates are removed so each cell gets one block. An
        // empty layout leaves allList null and shows no blocks.
        var newWordList = (allList ?? new List<IdiomPosWord>()).Distinct(new IdiomPosWordComparer()).ToList();
        initAllWordItem(newWordList);
    }

    private void initAllWordItem(List<IdiomPosWord> posWordList)
    {        
        // Old blocks are removed first so a redraw replaces the miniature instead of adding to it;
        // Destroy takes effect at frame end.
        foreach (Transform child in _baseNode.transform)
        {
            GameObject.Destroy(child.gameObject);
        }
        // A shift of four cells puts the grid's middle cell on the node's centre: index 40 is
        // column 4, row 4, giving -112 + 28*4 = 0.
        float offX = -imgWdith * 4;
        float offY = -imgHeight * 4;
        for (int i = 0; i < posWordList.Count; i++)
        {
            Image img = addOneBlockImg();
            int index = posWordList[i].index;
            int col = index % 9;
            // Index 22 gives column 4 and row 2.
            int row = index / 9;
            float x = offX + imgWdith * col;
            float y = offY + imgWdith * row;
            img.transform.localPosition = new Vector2(x, y);
        }
    }

    private Image addOneBlockImg()
    {
        var sp = Game.ResourceMgr.LoadSprite("UIAtlas/main/red_bg");
        GameObject imgGo = new GameObject() { name = "img" };
        var img = imgGo.AddComponent<Image>();
        img.sprite = sp;
        imgGo.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWdith, imgHeight);
        imgGo.transform.SetParent(_baseNode.transform);
        imgGo.transform.localPosition = Vector3.zero;
        imgGo.transform.localScale = Vector3.one;
        return img;
    }

    private void updateSelectState()
    {
        // selected is the base class's state, already updated by base.setSelect.
        _selectImg.gameObject.SetActive(selected);
    }

    private void onBgClick(string btnName)
    {   
        if (_isTplPage)
        {
            GameEvents.uiEvent.clickTplPreviewLayout(this);
        }
        else
        {
            GameEvents.uiEvent.clickStagePreviewLayout(this);
        }        
    }
}
