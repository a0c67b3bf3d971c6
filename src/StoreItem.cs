/*
 * Describes one store entry: what it grants (itemYoureBuyingCurrency, amountYoureBuying), what it
 * costs (currency, price), the display price for real-money items, and the product identifier
 * purchases are matched on.
 */
using UnityEngine;


public enum CurrencyType
{
    Gold = 0, 
    Crystals, 
    RealMoney, 
    SlotTokens, 
    SilverShieldedHearthammer, 
    MithrilAmulet, 
    GoldBoundDiamond, 
    UnlimitedPanic, 
    StarLightning, 
    HeroicMagic, 
    BladeOfTenThousandCuts, 
    JokersOfLuck, 
    TricksOfInvincibility
}

[System.Serializable]
public class StoreItem
{

    public string name;
    public CurrencyType itemYoureBuyingCurrency;
    public int amountYoureBuying;

    public CurrencyType currency;
    public int price;

    public string priceString;

    public string productIdentifier;
}
