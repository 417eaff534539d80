/*
 * アイテムのスロット情報管理
 */
public class SlotItem : RamenBaseItem {
    private int _slotNo;

    /// <summary>
    /// Slot numbers default to 1 when a caller passes none.
    /// </summary>
    public SlotItem(int slotNo = 1) {
        SlotNo = slotNo;
    }

    public int SlotNo {
        get { return _slotNo; }
        set { _slotNo = value; }
    }
}
