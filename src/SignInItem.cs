/*
 * Displays one day of the seven-day sign-in strip. Init sets the day label, reward count and icon
 * from a config row, and Refresh marks the day as claimed when it comes before the player's
 * signInDays counter.
 */
using UnityEngine.UI;
using UnityEngine;

public class SignInItem : MonoBehaviour
{
    Text dayTxt;    //右上角的Ⅰ，Ⅱ，Ⅲ，Ⅳ，Ⅴ，Ⅵ，Ⅶ
    Text numTxt;    //可得到的奖励数量
    Image rewardImg;    //背景图
    GameObject signedInFlag;    //标签，用以判断是否已经签到
    Image iconImg;  //icon
    int day;    //天数

    Color grayColor = new Color(0.7490196f, 0.7490196f, 0.7490196f);

    /// <summary>
    /// Init and Refresh both use the widgets cached here.
    /// </summary>
    void Awake()
    {
        dayTxt = transform.Find("daybg/dayTxt").GetComponent<Text>();
        numTxt = transform.Find("rewardbg/num").GetComponent<Text>();
        rewardImg = transform.Find("rewardbg").GetComponent<Image>();
        signedInFlag = transform.Find("rewardbg/signedInFlag").gameObject;
        iconImg = transform.Find("rewardbg/icon").GetComponent<Image>();
    }

    /// <summary>
    /// 刷新视图
    /// </summary>
    /// <param name="canSignIn"></param>
    public void Refresh(bool canSignIn)
    {
        // signInDays is the next day to claim, so with signInDays 3, days 1 and 2 show the flag
        // and "已领取", while day 3 onward shows its reward count.
        signedInFlag.SetActive(day < Global.gPlayerData.signInDays); //如果该天数在当前玩家已领取天数前，标签亮起
        if (day < Global.gPlayerData.signInDays)
        {
            Global.SetText(numTxt, "已领取");
        }
        else
        {
            numTxt.text = string.Format("x{0}", Config.daysLoginConfig.getInstace().getCell(day).reward);
        }
    }

    /// <summary>
    /// 初始化项
    /// </summary>
    /// <param name="daysloginDesc"></param>
    public void Init(Config.daysLoginCell daysloginDesc)
    {
        day = daysloginDesc.day;
        Global.SetText(dayTxt, string.Format(Global.GetLanguageText("dayIndex"), day), null, false);
        numTxt.text = string.Format("x{0}", daysloginDesc.reward);
        // type is compared as an int with SignInRewardType values; an unmatched type leaves the
        // prefab's own icon.
        switch (daysloginDesc.type)
        {
            case ((int)SignInRewardType.Money):
                iconImg.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_coin");
                break;
            case ((int)SignInRewardType.Gas):
                iconImg.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_diamonds");
                break;
            case ((int)SignInRewardType.threeGun):
                iconImg.sprite = Game.ResourceMgr.LoadSprite("UIAtlas/main/mergegun_threegun");
                break;
            default:
                break;
        }
    }

}
