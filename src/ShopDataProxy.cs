/*
 * Holds shop templates and registers their product identifiers with the Android activity for store
 * queries. InitHeroItemData must run after the template list is filled: it rebuilds HeroItemData
 * from HERO entries, sends every entry to AddSKU, then asks the activity to query them all at
 * once. The other methods are linear scans that return the first match, and null, or 0 for a
 * price, when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using UNetPkg;
using System;
public class ShopItemData
{
	public int Id;
	public string ProductIdentifier;

	public ShopItemData (){}

	public string ToString()
	{
		return "Id:" + Id + ",Product:" + ProductIdentifier;
	}
}

public class ShopDataProxy : FrontTemplateProxy<UNetPkg.ShopTemplate>
{
    /// <summary>
    /// Null until InitHeroItemData runs, and each call replaces it with a fresh list.
    /// </summary>
    public List<ShopItemData>  HeroItemData;
	public ShopDataProxy():base("ShopDataProxy")
	{
		
	}

    public void InitHeroItemData()
    {
        HeroItemData = new List<ShopItemData>();
        string ShopIdentifierStr = string.Empty;
        for (int i = 0; i < mData.Count; i++)
        {
            ShopTemplate shop = mData[i];
            if (shop.Type==(int)ShopItemType.HERO)
            {
                ShopItemData item = new ShopItemData();
                item.Id = shop.Itemsid;
                item.ProductIdentifier = shop.ProductIdentifier;
                HeroItemData.Add(item);
            }
			// Every entry is registered, hero or not, as its identifier and Consume joined by a
			// comma: identifier p and Consume c give "p,c".
			ShopIdentifierStr = shop.ProductIdentifier + "," + shop.Consume;
			AddSKU(ShopIdentifierStr);
        }

		QuerySkuDetails ();
    }

	//添加商品
	public void AddSKU(string sku)
	{
		// Each call fetches the activity anew and disposes both Java references when done.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.CallStatic("AddSKU", sku);
			}
		}
	}

	public void QuerySkuDetails()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.CallStatic("QueryWithSkus");
			}
		}		
	}




	public ShopTemplate GetTemplateByType (int type){
		for(int i=0;i<mData.Count;i++)
		{
			if(mData[i].Type==type)
			{
				return mData[i];
			}
		}
		return null;
	}

	public ShopTemplate GetTemplateByItemid (int id){
		for(int i=0;i<mData.Count;i++)
		{
			if (mData[i].Itemsid == id)
			{
				return mData[i];
			}
		}
		return null;
	}

	public string GetProductIdentifierByPropId(string id)
	{
		for(int i = 0;i<mData.Count;i++)
		{
			if(mData[i].PropId==id)
			{
				return mData[i].ProductIdentifier;
			}
		}
		return null;
	}

	public string GetProductIdentifierByHeroId(int _heroId)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			// Matches Itemsid, the same field HeroItemData copies into Id, so this turns a hero
			// entry's id into its identifier.
			if (mData[i].Itemsid == _heroId)
			{
				return mData[i].ProductIdentifier;
			}
		}
		return null;
	}

	public string GetPropIdByProductIdentifier(string identifier)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			if (mData[i].ProductIdentifier == identifier)
			{
				return mData[i].PropId;
			}
		}
		return null;
	}

	public float GetLocalPriceByProductIdentifier(string identifier)
	{
		for(int i=0;i<mData.Count;i++)
		{
			if(mData[i].ProductIdentifier == identifier) 
			{
				return mData[i].CurrencyPrice;
			}
		}
		// A result of 0 means no entry has the identifier, so it cannot be told apart from a
		// listed price of 0.
		return 0;
	}

	public int GetDataCount (){
		return mData.Count;
	}

	public ShopTemplate GetTemplateByIndex(int index)
	{
		if (index < mData.Count)
		{
			return mData[index];
		}
		return null;
	}

	public ShopTemplate GetTemplateByProductIdentifier(string identifier)
	{
		for (int i = 0; i < mData.Count; i++)
		{
			if (mData[i].ProductIdentifier == identifier)
			{
				return mData[i];
			}
		}
		return null;
	}

    //商店模板获取
    public ShopTemplate GetTemplateById(int id)
    {
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Id == id)
            {
                return mData[i];
            }
        }
        return null;
    }

    //根据商店id获取商店模板
    public ShopTemplate GetTemplateByShopId(int _shopId)
    {
        // Matches Id just as GetTemplateById does.
        for (int i = 0; i < mData.Count; i++)
        {
            if (mData[i].Id == _shopId)
            {
                return mData[i];
            }
        }
        return null;
    }

}
