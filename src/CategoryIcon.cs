/*
 * Shows one category icon out of a fixed set of named children of the given object. SetIconActive
 * first toggles the "IsNew" marker, then deactivates every icon it finds. It then uses icon_other
 * as the slot for the chosen icon: the switch reassigns it by category, and for categories "2" and
 * "4" also by the item's subcategory from master data. Whatever the slot refers to at the end is
 * activated, so an unmatched category or subcategory keeps the "Other" icon.
 */
using UnityEngine;

/// <summary>
/// カテゴリのアイコンを表示する
/// </summary>
public class CategoryIcon
{
    /// <summary>
    /// Null-tolerant, since any named icon may be absent from a given prefab.
    /// </summary>
    private static void SetDeactive( GameObject iIcon )
    {
        if( iIcon != null )
        {
            iIcon.SetActive( false );
        }
    }

    /// <summary>
    /// アイコンの表示切替
    /// </summary>
    public static void SetIconActive( GameObject gameObject, string iCategoryId, string iItemId, bool iIsNew = false )
    {
        // New
        var obj_new = SGUtils.FindRecursive(gameObject, "IsNew");
        if ( obj_new != null )
        {
            obj_new.SetActive( iIsNew );
        }

        // サブカテゴリ
        var wSubCat = StatusAccessor.Status.Master.GetItemSubCategory( iCategoryId, iItemId );

        // アイコン切替
        var icon_other = SGUtils.FindRecursive( gameObject, "Other" );
        var icon_iten_drink = SGUtils.FindRecursive( gameObject, "SoupReceipt" );
        var icon_noodle_1 = SGUtils.FindRecursive( gameObject, "NoodleBold" );
        var icon_noodle_2 = SGUtils.FindRecursive( gameObject, "NoodleMiddle" );
        var icon_noodle_3 = SGUtils.FindRecursive( gameObject, "NoodleThin" );
        var icon_topping_meat = SGUtils.FindRecursive( gameObject, "ToppingMeat" );
        var icon_topping_seafood = SGUtils.FindRecursive( gameObject, "ToppingSeafood" );
        var icon_topping_vegitable = SGUtils.FindRecursive( gameObject, "ToppingVegitable" );
        var icon_seasoning = SGUtils.FindRecursive( gameObject, "Seasoning" );
        var icon_spice = SGUtils.FindRecursive( gameObject, "ToppingSpice" );
        var icon_beit = SGUtils.FindRecursive( gameObject, "Beit" );
        var icon_house_parts = SGUtils.FindRecursive( gameObject, "Parts" );

        // Commons
        SetDeactive( icon_other          );
        // Every icon is switched off first so a reused view never shows the previous item's icon
        // next to the new one.
        SetDeactive( icon_iten_drink     );
        SetDeactive( icon_noodle_1       );
        SetDeactive( icon_noodle_2       );
        SetDeactive( icon_noodle_3       );
        SetDeactive( icon_topping_meat   );
        SetDeactive( icon_topping_seafood);
        SetDeactive( icon_topping_vegitable );
        SetDeactive( icon_seasoning      );
        SetDeactive( icon_spice          );
        SetDeactive( icon_beit           );
        SetDeactive( icon_house_parts    );

        // Example: category "4" with subcategory "2" switches to "ToppingSeafood", while category
        // "4" with subcategory "9" leaves "Other".
        switch( iCategoryId )
        {
            case "3": // セット
            case "1": // インスタントラーメン
                icon_other = icon_iten_drink;
                break;
            case "2": // ラーメン
                switch( wSubCat )
                {
                    case "1": // 太
                        icon_other = icon_noodle_1;
                        break;
                    case "2": // 中
                        icon_other = icon_noodle_2;
                        break;
                    case "3": // 細
                        icon_other = icon_noodle_3;
                        break;
                }
                break;
            case "4": // 具材
                switch( wSubCat )
                {
                    case "1": // こってり系（肉）
                        icon_other = icon_topping_meat;
                        break;
                    case "2": // さっぱり系（魚介）
                        icon_other = icon_topping_seafood;
                        break;
                    case "3": // ベジタリアン（野菜）
                        icon_other = icon_topping_vegitable;
                        break;
                    case "4": // 調味料
                        icon_other = icon_seasoning;
                        break;
                    case "5": // 薬味
                        icon_other = icon_spice;
                        break;
                }
                break;
            case "6": // 労働力
                icon_other = icon_beit;
                break;
            case "7":
                icon_other = icon_house_parts;
                break;
            // Categories "8" and "5" keep the "Other" icon.
            case "8": // 内装家具
            case "5":
                break;
        }

        // If the chosen icon does not exist in the prefab, no icon is shown.
        if( icon_other != null )
        {
          icon_other.SetActive( true );
        }
    }
}
