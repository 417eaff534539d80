/*
 * Fetches what a gacha contains and its odds, and keeps them in static properties. Exec sends only
 * the gacha id. process reads, in this order, three strings, a counted list of item ids, a
 * probability type, a counted list of per-item probabilities and a counted list of per-rarity
 * probability ranges. Each count is read right before its list, so every read depends on all the
 * earlier ones.
 */
using System;

public class APIGacha2GetGachaContent : APIBase
{
    public static APIGacha2GetGachaContent Exec(
        APIBase.IAPIBaseEventHandler iHandler, string gachaid)
    {
        return APIBase.Create<APIGacha2GetGachaContent>(
            iHandler,
            APIBase.CreateParams(
                "gachaid", gachaid)
        );
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-game/gacha2/get_gacha_content.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    public static string GachaId { get; private set; }
    public static string Caption { get; private set; }
    public static string Annotation { get; private set; }
    public static Int32 ItemNum { get; private set; }
    public struct GachaItem
    {
        public string TypeId;
        public string ItemId;
    }
    public static GachaItem[] GachaItems { get; private set; }
    /// <summary>
    /// This value is stored as it arrives and is not used anywhere in this class.
    /// </summary>
    public static Int32 ProbabilityType { get; private set; }
    public static Int32 ItemProbabilityNum { get; private set; }
    public struct GachaItemProbability
    {
        public string TypeId;
        public string ItemId;
        public Int32 Num;
        /// <summary>
        /// Probabilities are kept as the reply's strings and are never parsed here, so any numeric
        /// use must convert them itself.
        /// </summary>
        public string Probability;
    }
    public static GachaItemProbability[] ItemProbabilities { get; private set; }
    public static Int32 RarityProbabilityNum { get; private set; }
    public struct GachaRarityProbability
    {
        public Int32 RareRank;
        public string ProbabilityMin;
        public string ProbabilityMax;
        public string ProbabilityTotal;
    }
    public static GachaRarityProbability[] RarityProbabilities { get; private set; }
    
    protected override void process()
    {
        GachaId = GetStrParam();
        Caption = GetStrParam();
        Annotation = GetStrParam();
        ItemNum = GetIntParam();
        GachaItems = new GachaItem[ItemNum];
        for(int i = 0; i < ItemNum; i++)
        {
            GachaItem lGachaItem = new GachaItem();
            lGachaItem.TypeId = GetStrParam();
            lGachaItem.ItemId = GetStrParam();
            GachaItems[i] = lGachaItem;
        }
        // ProbabilityType must be read here, after the last item id and before ItemProbabilityNum.
        // Moving this read would shift every later value into the wrong field.
        ProbabilityType = GetIntParam();
        ItemProbabilityNum = GetIntParam();
        ItemProbabilities = new GachaItemProbability[ItemProbabilityNum];
        for(int i = 0; i < ItemProbabilityNum; i++)
        {
            GachaItemProbability lGachaItemProbability = new GachaItemProbability();
            lGachaItemProbability.TypeId = GetStrParam();
            lGachaItemProbability.ItemId = GetStrParam();
            lGachaItemProbability.Num = GetIntParam();
            lGachaItemProbability.Probability = GetStrParam();
            ItemProbabilities[i] = lGachaItemProbability;
        }
        RarityProbabilityNum = GetIntParam();
        RarityProbabilities = new GachaRarityProbability[RarityProbabilityNum];
        // Each rarity entry reads an int followed by three strings. A RarityProbabilityNum of 0
        // leaves RarityProbabilities as an empty array.
        for(int i = 0; i < RarityProbabilityNum; i++)
        {
            GachaRarityProbability lGachaRarityProbability = new GachaRarityProbability();
            lGachaRarityProbability.RareRank = GetIntParam();
            lGachaRarityProbability.ProbabilityMin = GetStrParam();
            lGachaRarityProbability.ProbabilityMax = GetStrParam();
            lGachaRarityProbability.ProbabilityTotal = GetStrParam();
            RarityProbabilities[i] = lGachaRarityProbability;
        }
    }
}
