/*
 * Holds the store's Unity IAP products keyed by PayItemType in shopDic and splits them into a list
 * of regular items plus one GameVip item, skipping Invail. GameVipPro and GetShopList perform the
 * same split, so either one fills both m_ShopList and gameVipProducctItme. GetDiamondByType maps
 * coin-pack types to fixed diamond amounts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class UIDiamondShopMgr
{
    /// <summary>
    /// Created lazily by GetInstance.
    /// </summary>
    private static UIDiamondShopMgr g_Instance;

    public bool isInitData = false;

    public Dictionary<PayItemType,Product> shopDic;


    public static UIDiamondShopMgr GetInstance()
    {
        if (g_Instance == null)
        {
            g_Instance = new UIDiamondShopMgr();
        }
        return g_Instance;
    }
    public class ProductItem
    {
        public Product data;
        public PayItemType type;
    }
    private ProductItem gameVipProducctItme;

    /// <summary>
    /// Splits shopDic only while the VIP item is still null, replacing m_ShopList each time; if
    /// shopDic has no GameVip entry, the getter re-splits on every read and returns null.
    /// </summary>
    public ProductItem GameVipPro
    {
        get {
            if (gameVipProducctItme == null)
            {
                m_ShopList = new List<ProductItem>();
                foreach (KeyValuePair<PayItemType, Product> kvp in shopDic)
                {
                    if (kvp.Key != PayItemType.Invail)
                    {
                        if (kvp.Key != PayItemType.GameVip)
                        {
                            var item = new ProductItem();
                            item.data = kvp.Value;
                            item.type = kvp.Key;
                            m_ShopList.Add(item);
                        }
                        else
                        {
                            var item = new ProductItem();
                            item.data = kvp.Value;
                            item.type = kvp.Key;
                            gameVipProducctItme = item;
                        }
                    }
                }

            }
            return gameVipProducctItme;


        }
        
    }
    private List<ProductItem> m_ShopList;

    public List<ProductItem> GetShopList() {
        // Rebuilds whenever the list is null or empty. When shopDic is not yet set, it returns an
        // empty list, so a later call after shopDic is filled will still build the list.
        if (m_ShopList == null || m_ShopList.Count==0)
        {
            m_ShopList = new List<ProductItem>();
            if (this.shopDic == null)
            {
                return m_ShopList;
            }
            foreach (KeyValuePair<PayItemType, Product> kvp in shopDic) {
                
                if (kvp.Key != PayItemType.Invail)
                {
                    if (kvp.Key!= PayItemType.GameVip) {
                        var item = new ProductItem();
                        item.data = kvp.Value;
                        item.type = kvp.Key;
                        m_ShopList.Add(item);
                    } 
                    else
                    {
                        var item = new ProductItem();
                        item.data = kvp.Value;
                        item.type = kvp.Key;
                        gameVipProducctItme = item;
                    }
                }
            }
           
        }
        return m_ShopList;
    }

    /// <summary>
    /// Types not listed here, including GameVip and Invail, give 0.
    /// </summary>
    public int GetDiamondByType(PayItemType type)
    {
        int num = 0;
        switch (type)
        {
            case PayItemType.Coin30:
                num = 30;
                break;
            case PayItemType.Coin180:
                num = 180;
                break;
            case PayItemType.Coin420:
                num = 420;
                break;
            case PayItemType.Coin960:
                num = 960;
                break;
            case PayItemType.Coin2250:
                num = 2250;
                break;
            case PayItemType.Coin5700:
                num = 5700;
                break;
        }
        return num;
    }
}
