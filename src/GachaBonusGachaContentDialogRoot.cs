/*
 * Builds the bonus-content list of a gacha dialog. Callers set selectedGachaID and bonuses, then
 * call LayoutDialog. It shifts the dialog base and loads the gacha icon into the banner. It then
 * clones one list item per bonus into a two-column grid and fills and displays each clone.
 */
using UnityEngine;

public class GachaBonusGachaContentDialogRoot : GlobalDialogBase
{
    public GameObject listItemGameObject;
    public UIPanel itemScrollPanel;

    public GameObject bannerAttachTarget;

    public Vector2 contentItemSize;

    public string selectedGachaID;

    public APIBonusGetBonusList.BonusItem[] bonuses;

    private void Start()
    {
    }

    public void LayoutDialog()
    {
        shiftDialogBase();

        string tgtURL = URLs.GetGachaIconUrl(selectedGachaID);
        TextureLoader.LoadTexture(this.bannerAttachTarget, tgtURL);


        for (int i = 0; i < bonuses.Length; ++i)
        {
            // Fills left to right, then downward. For example, i = 5 gives column 1 and row 2, so
            // the tile sits at x = contentItemSize.x and y = -2 * contentItemSize.y.
            int w = i % 2;
            int h = i / 2;

            GameObject item = Instantiate(listItemGameObject) as GameObject;
            item.transform.parent = itemScrollPanel.transform;
            item.transform.localPosition = new Vector3(contentItemSize.x * w, contentItemSize.y * h * -1, -20);
            item.transform.localScale = new Vector3(1, 1, 1);

            GachaBonusGachaContentItem ci = item.GetComponent<GachaBonusGachaContentItem>();
            if (ci != null)
            {
                ci.tierNumber = bonuses[i].RankOrder;
                ci.bonusitemTypeID = bonuses[i].TypeId;
                ci.bonusitemItemID = bonuses[i].ItemId;
                ci.bonusitemRemain = bonuses[i].Remain;
                ci.bonusRemainRemain = bonuses[i].SubtractedRemain;
                // The total also takes Remain, and the item treats a total of -1 as unlimited.
                ci.bonusRemainAll = bonuses[i].Remain;

                ci.disp();
            }
        }
    }

    private void Update()
    {
    }
}
