/*
 * Holds one labor ability master record, copying each field of the API record into a property that
 * only the constructor sets. ItemLabor finds entries by LaborId to fill expGain and maxLevel, and
 * to back its LaborAbility property.
 */
using UnityEngine;

/// <summary>
/// バイトの能力パラメータ情報
/// </summary>
public class ItemLaborAbility : RamenBaseItem
{
    /// <summary>
    /// The lookup key that ItemLabor compares against its LaborId or ItemId.
    /// </summary>
    public string LaborId { private set; get; }
    public int MaxLevel { private set; get; }
    public int Attribute { private set; get; }
    public int GrowingType { private set; get; }
    public int LevelId { private set; get; }
    public int ExpGain { private set; get; }
    public int Service { private set; get; }
    public int MaxService { private set; get; }
    public int Guts { private set; get; }
    public int MaxGuts { private set; get; }
    public int Motenashi { private set; get; }
    public int MaxMotanashi { private set; get; }
    public int Delivery { private set; get; }
    public int MaxDelivery { private set; get; }

    public ItemLaborAbility(APIMasterspGetLaborAbilityMaster.Ability ability)
    {
        LaborId = ability.LaborId;
        MaxLevel = ability.MaxLevel;
        Attribute = ability.Attribute;
        GrowingType = ability.GrowingType;
        LevelId = ability.LevelId;
        ExpGain = ability.ExpGain;
        Service = ability.Service;
        MaxService = ability.MaxService;
        Guts = ability.Guts;
        MaxGuts = ability.MaxGuts;
        Motenashi = ability.Motenashi;
        MaxMotanashi = ability.MaxMotanashi;
        Delivery = ability.Delivery;
        MaxDelivery = ability.MaxDelivery;
    }
}
