using UnityEngine;

public class RamenEditorParam : MonoBehaviour
{
	public RamenEditorParam.USAGE thisUsage;

	/// <summary>
	/// Static, so every editor instance shares this usage; it starts as SAKUSEI.
	/// </summary>
	public static RamenEditorParam.USAGE usage = RamenEditorParam.USAGE.SAKUSEI;

	public enum USAGE
	{
		/// <summary>
		/// Values count up from zero in declaration order.
		/// </summary>
		SAKUSEI = 0,  //作成
		MOTENASHI,    //おもてなし
		DEMAE,        //出前
		TOWERNORMAL,  //マイドリームタワーデフォルト
		TOWERBOSS,    //マイドリームタワーボスエリア
	};

	// Use this for initializing
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
