/*
 * Runs a three-tab reward dialog: Ranking, Namimori and Tassei. Each tab handler activates its own
 * panel and hides the other two. It gives the chosen tab the sprite ending in 0 and depth 50,
 * while the others get the sprite ending in 1 and depth 0. Initialize loads the ranking image
 * every time it runs. The other two images load only on the first selection of their tab, guarded
 * by flags that Initialize resets, so reopening the dialog loads them again. All three loads share
 * onLoaded.
 */
using UnityEngine;

public class DialogRamenTowerReward : BaseDialog
{
	public UISprite buttonRanking;
	public UISprite buttonNamimori;
	public UISprite buttonTassei;

	public GameObject panelRanking;
	public GameObject panelNamimori;
	public GameObject panelTassei;

	public GameObject attachRanking;
	public GameObject attachNamimori;
	public GameObject attachTassei;

	/// <summary>
	/// Set before the load starts, so pressing the tab again never starts a second load, even if
	/// the first has not finished or has failed.
	/// </summary>
	private bool loadNamimori;
	private bool loadTassei;

	public DialogRamenTowerReward()
	{

	}

	public void Initialize()
	{
		panelRanking.SetActive(true);
		panelNamimori.SetActive(false);
		panelTassei.SetActive(false);

		// Depth 50 draws the selected tab above the two at 0.
		buttonRanking.depth = 50;
		buttonNamimori.depth = 0;
		buttonTassei.depth = 0;

		loadNamimori = false;
		loadTassei = false;

		buttonRanking.spriteName = "to_tab_rnk0";
		buttonNamimori.spriteName = "to_tab_nami_clear1";
		buttonTassei.spriteName = "to_tab_tassei1";

		// バナーロードrankingのみ
		TextureLoader.LoadTexture(attachRanking, URLs.ResURL + "imagedata/ramentower/ranking_reward.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
	}

	/// <summary>
	/// Each load passes its own object, so the collider and pivot are fitted on that image's parent
	/// only.
	/// </summary>
	public void onLoaded(bool iSuccess, Object iObject)
	{
		if (iObject is GameObject)
		{
			GameObject obj = iObject as GameObject;
			if (obj != null)
			{
				// BoxColliderのサイズを調整
				obj.transform.parent.GetComponent<BoxCollider>().size = obj.transform.localScale;
				obj.transform.parent.GetComponent<BoxCollider>().center = new Vector3(0, -obj.transform.localScale.y * 0.5f, 0);

				// 上端基準に変換
				UITexture texture = obj.GetComponent<UITexture>();
				texture.pivot = UIWidget.Pivot.Top;
				obj.transform.localPosition = Vector3.zero;
			}
		}
	}

	private void OnClickCloseButton()
	{
		DialogManager.Instance.Hide(this);
	}

	/// <summary>
	/// Loads nothing, because Initialize already requested the ranking image.
	/// </summary>
	private void OnRanking()
	{
		buttonRanking.spriteName = "to_tab_rnk0";
		buttonNamimori.spriteName = "to_tab_nami_clear1";
		buttonTassei.spriteName = "to_tab_tassei1";

		panelRanking.SetActive(true);
		panelNamimori.SetActive(false);
		panelTassei.SetActive(false);

		buttonRanking.depth = 50;
		buttonNamimori.depth = 0;
		buttonTassei.depth = 0;
	}

	private void OnNamimori()
	{
		buttonRanking.spriteName = "to_tab_rnk1";
		buttonNamimori.spriteName = "to_tab_nami_clear0";
		buttonTassei.spriteName = "to_tab_tassei1";

		panelRanking.SetActive(false);
		panelNamimori.SetActive(true);
		panelTassei.SetActive(false);

		buttonRanking.depth = 0;
		buttonNamimori.depth = 50;
		buttonTassei.depth = 0;

		// バナーロードnamimoriのみ
		if (!loadNamimori)
		{
			// The flag is raised before requesting, so a failed load is not retried until
			// Initialize runs again.
			loadNamimori = true;
			TextureLoader.LoadTexture(attachNamimori, URLs.ResURL + "imagedata/ramentower/namimori_reward.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
		}
	}

	private void OnTassei()
	{
		buttonRanking.spriteName = "to_tab_rnk1";
		buttonNamimori.spriteName = "to_tab_nami_clear1";
		buttonTassei.spriteName = "to_tab_tassei0";

		panelRanking.SetActive(false);
		panelNamimori.SetActive(false);
		panelTassei.SetActive(true);

		buttonRanking.depth = 0;
		buttonNamimori.depth = 0;
		buttonTassei.depth = 50;

		// バナーロードtasseiのみ
		if (!loadTassei)
		{
			loadTassei = true;
			TextureLoader.LoadTexture(attachTassei, URLs.ResURL + "imagedata/ramentower/tassei_reward.png", new TextureLoader.OnTextrueLoadedDelegate(onLoaded), 1, true);
		}
	}
}
