/*
 * Pairs a medal with a label showing the history's SeqID, and passes set-up and teardown through
 * to the inner Medal.
 */
using UnityEngine;

public class MedalEx : MonoBehaviour
{
    UILabel LabelNum;
    Medal ViewMedal;

    void Awake()
    {
        LabelNum = gameObject.transform.FindChild("LabelNum").gameObject.GetComponent<UILabel>();
        ViewMedal = gameObject.transform.FindChild("ViewMedal").gameObject.GetComponent<Medal>();
    }

    public void FinalizeMedal()
    {
        ViewMedal.FinalizeMedal();
    }

    public void SetMedalEx(ItemTrainingHistory iItemTrainingHistory)
    {
        LabelNum.text = iItemTrainingHistory.SeqID;
        ViewMedal.SetMedal(iItemTrainingHistory);
    }
}
