/*
 * Exchanges money for coins at CostMoney (10000) money per coin. The input field holds the coin
 * count. The min, max, minus and plus buttons only rewrite its text. OnInputFieldChanged then
 * recomputes the cost label and enables the exchange button only when the player can afford it.
 * OnExchangeBtnClick checks the count and cost again, then adds the coins, subtracts the money,
 * fires refresh events and saves player data.
 */
using UnityEngine;
using UnityEngine.UI;



public class UICoinExchange : UIPage
{
    public int mCurExchangeCount = 1;

    public const int CostMoney = 10000;
    Button _CloseBtn;
    Button _MinBtn;
    Button _MaxBtn;
    Button _SubtractBtn;
    Button _PlusBtn;
    InputField _InputField;
    Text _CurCostMoneyText;
    Button _ExchangeBtn;

    public UICoinExchange() : base(UIType.Fixed, UIMode.DoTween, UICollider.None)
    {
        uiPath = "UIPrefab/UICoinExchange";

        topmode = UITopMode.AddTop;

        openMode = OpenMode.CloseGameMain;
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        registerCompents();
    }

    void registerCompents()
    {
        _CloseBtn = RegistBtnAndClick("Image/CloseBtn", OnBtnClose);
        _MinBtn = RegistBtnAndClick("Image/CenterNumBox/minBtn", OnMinBtnClick);
        _MaxBtn = RegistBtnAndClick("Image/CenterNumBox/maxBtn", OnMaxBtnClick);
        _SubtractBtn = RegistBtnAndClick("Image/CenterNumBox/subtractBtn", OnSubtractBtnClick);
        _PlusBtn = RegistBtnAndClick("Image/CenterNumBox/plusBtn", OnPlusBtnClick);
        _InputField = RegistCompent<InputField>("Image/CenterNumBox/InputField");

        _InputField.onValueChanged.AddListener(OnInputFieldChanged);
        _CurCostMoneyText = RegistCompent<Text>("Image/CurCostMoneyText");
        _ExchangeBtn = RegistBtnAndClick("Image/ExchangeBtn", OnExchangeBtnClick);
        // Runs the change handler once on the starting text, so the cost label and button state
        // match it before any input.
        OnInputFieldChanged(_InputField.text);
    }

    void OnBtnClose(string btnName)
    {
        PageMgr.ClosePage<UICoinExchange>();
    }

    void OnMinBtnClick(string btnName)
    {
        _InputField.text = "1";
    }

    void OnMaxBtnClick(string btnName)
    {
        // The maximum count is the player's money divided by CostMoney, computed as MoneyData and
        // written as its Value string.
        MoneyData count = Global.gPlayerData.nOwnMoney / CostMoney;
        _InputField.text = count.Value;
    }

    void OnSubtractBtnClick(string btnName)
    {
        // An empty or non-numeric field counts as 0.
        int count;
        int.TryParse(_InputField.text, out count);
        // Stops at 0. For example, "1" becomes "0" and "0" stays "0".
        if (count <= 0) { return ; }

        count--;

        _InputField.text = count.ToString();
    }

    void OnPlusBtnClick(string btnName)
    {
        int count;
        // An empty or non-numeric field counts as 0, so plus gives "1". There is no upper limit
        // here; the change handler disables the exchange button when the count is unaffordable.
        int.TryParse(_InputField.text, out count);

        count++;

        _InputField.text = count.ToString();
    }

    void OnExchangeBtnClick(string btnName)
    {
        int count;
        int.TryParse(_InputField.text, out count);
        // The count is converted to MoneyData before the multiplication, so the cost is a
        // MoneyData product and not an int product.
        MoneyData totalCost = (MoneyData)count * CostMoney;

        if (count > 0)
        {
            // Affordability is checked again here, apart from the button's interactable state. A
            // count of 0 or a non-numeric field does nothing.
            if (totalCost > Global.gPlayerData.nOwnMoney) { return; }

            Global.gPlayerData.iOwnCoin += count;
            // The old balance is captured before the subtraction. The money event gets it together
            // with the change as a "-" string, for example "-" followed by the value 30000 for 3
            // coins.
            MoneyData lastMoney = Global.gPlayerData.nOwnMoney;

            Global.gPlayerData.nOwnMoney -= totalCost;
            MoneyData changeMoney = "-" + totalCost.Value;
            GameEvents.uiEvent.RefreshOwnMoneyText(lastMoney, changeMoney,true);
            GameEvents.uiEvent.RefreshOwnCoinText(Global.gPlayerData.iOwnCoin.ToString());
            // RefreshCoinShop is null-checked before the call, while the other two events are
            // called directly.
            if (GameEvents.uiEvent.RefreshCoinShop != null)
            {
                GameEvents.uiEvent.RefreshCoinShop();
            }
            Global.gPlayerData.SaveData();
            SoundMgr.Inst.PlaySound("ui_get_reward");
        }
    }

    void OnInputFieldChanged(string text)
    {
        int inputCount;
        if (!int.TryParse(text, out inputCount))
        {
            inputCount = 0;
        }
        if (inputCount < 0)
        {
            // Setting the text calls this handler again with "0", which sets the label and button.
            _InputField.text = "0";
            return;
        }

        // For example, "3" costs 30000. If the player owns less, the button is disabled. A count
        // of 0 costs nothing and leaves the button enabled.
        MoneyData totalCost = (MoneyData)inputCount * CostMoney;
        if (totalCost > Global.gPlayerData.nOwnMoney)
        {
            _ExchangeBtn.interactable = false;
        }
        else
        {
            _ExchangeBtn.interactable = true;
        }

        _CurCostMoneyText.text = totalCost.getShowLabel();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Active()
    {
        base.Active();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
