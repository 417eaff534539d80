/*
 * Shows the player's stamina lamps, garlic count and time to the next recovery. Start caches the
 * labels and the button, gathers the lamp sprites, draws once and subscribes to StaminaTimer. The
 * tick event updates the countdown and the recover event redraws everything; OnDestroy removes
 * both handlers. RedrawStamina reads the shared player status each time, so it can be called again
 * after any change to stamina or garlic.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaminaUnit : MonoBehaviour
{
	private UIButton ninnikuButton;
	private List<UISprite> StaminaGOs;
	private UILabel staminaAutoRecoveryLeftTimeLabel;
	private UILabel ninnikuCountLabel;
	private UILabel staminaPlusLabel;



	// Use this for initialization
	void Start ()
	{
		// FindChild searches only direct children, so this label must sit directly under this
		// object, unlike the labels found recursively below.
		staminaAutoRecoveryLeftTimeLabel = this.gameObject.transform.FindChild("Label_StaminaRecoveryLeftTime").gameObject.GetComponent<UILabel>();
		ninnikuCountLabel = SGUtils.FindRecursive(gameObject, "Label_NinnikuCount").gameObject.GetComponent<UILabel>();
		staminaPlusLabel = SGUtils.FindRecursive(gameObject, "Label_StaminaPlusCount").gameObject.GetComponent<UILabel>();
		StaminaGOs = new List<UISprite>();
		int i=0;
        // Lamps are collected as stamina0, stamina1 and so on until a name is not found, so the
        // numbering must be contiguous; a gap drops every lamp after it.
        while (true)
		{
			GameObject soStaminaGO = SGUtils.FindRecursive(this.gameObject, "stamina"+i);
			if(soStaminaGO != null)
				StaminaGOs.Add(soStaminaGO.GetComponent<UISprite>());
			else
				break;
			i++;
		}
        staminaPlusLabel.text= string.Empty;

		ninnikuButton = SGUtils.FindRecursive(this.gameObject, "Btn_Ninniku").gameObject.GetComponent<UIButton>();

		RedrawStamina();
		
		initializeStaminaTimer();
	}

	private void OnDestroy ()
	{
		// The handlers are removed inside a try, so a failure reaching StaminaTimer during
		// teardown is logged instead of thrown out of OnDestroy.
		try
		{
			StaminaTimer.Instance.OnStaminaTick -= OnStaminaTick;
			StaminaTimer.Instance.OnStaminaRecover -= OnStaminaRecover;
		}
		catch(System.Exception e)
		{
			NetLog.Log.d (e);
		}
	}
	
	private void initializeStaminaTimer()
	{
		StaminaTimer.Instance.OnStaminaTick += OnStaminaTick;
		StaminaTimer.Instance.OnStaminaRecover += OnStaminaRecover;
        staminaAutoRecoveryLeftTimeLabel.text = string.Empty;


	}

	// Update is called once per frame
	void Update ()
	{
	}
	
	//=========================================================
	//	 スタミナタイマー関連
	//********************************************************/
	public void OnStaminaTick (long time)
	{
		redrawStaminaAutoRecoveryLeftTime(time);
	}
	//スタミナが回復したら呼ばれる。
	public void OnStaminaRecover ()
	{
		SoundManager.PlaySE("se25");

		StaminaTimer.Instance.ResetTimer (0);
		RedrawStamina();
	}
	
	//=========================================================
	//	 スタミナ再表示
	//********************************************************/
	public void RedrawStamina ()
	{
		NetLog.Log.d ("○ニンニク", StatusAccessor.Status.MyStatus.GarlicNum);
		
		int garlicNum = StatusAccessor.Status.MyStatus.GarlicNum;
		ninnikuCountLabel.text = "所持数：" + garlicNum.ToString() + "個";
		
		int currentStamina = StatusAccessor.Status.MyStatus.Stamina;
        for (int i = 0; i < StaminaGOs.Count ; i++)
		{
			// The first currentStamina lamps get the first sprite and the rest get the second;
			// with stamina 2 and four lamps, lamps 0 and 1 get the first.
			if(i < currentStamina)
			{
                StaminaGOs[i].spriteName = "kyo_lamp_stamina";
			}
			else
			{
                StaminaGOs[i].spriteName = "kyo_lamp_stamina1";
			}
		}

		//3を超えた場合、数字表示する。
		if (currentStamina <= 3) {
			staminaPlusLabel.text = string.Empty;
		} else {
			// A stamina of 5 shows "+2".
			staminaPlusLabel.text = "+" + (currentStamina - 3);
		}

		redrawNinnikuButton();

        staminaAutoRecoveryLeftTimeLabel.text = string.Empty;
	}
	
	private void redrawStaminaAutoRecoveryLeftTime(long time)
	{
		// The countdown is shown only while stamina is below the maximum; at full stamina the
		// label is cleared.
		if(StatusAccessor.Status.MyStatus.Stamina < StatusAccessor.Status.MyStatus.MaxStamina)
		{
			// 自然回復まで残り
			staminaAutoRecoveryLeftTimeLabel.text = "次の回復まであと\n" + SGUtils.getTimeStringBySeconds (time, false, false, true);
		}
		else
		{
            staminaAutoRecoveryLeftTimeLabel.text = string.Empty;
		}
	}

	
	private void redrawNinnikuButton()
	{
		//スタミナが上限値で無いのに、
		//かつニンニクが必要な数以上であるなら
		//ニンニクボタンを有効にする。

		bool isEnableNinniku = (StatusAccessor.Status.MyStatus.Stamina < StatusAccessor.Status.MyStatus.MaxStamina && 
			StatusAccessor.Status.MyStatus.GarlicNum >= int.Parse(StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_num", string.Empty)))
			? true : false;
		
		// The button is enabled only when stamina is below the maximum and the garlic count
		// reaches the server's rb_stamina_item_num value, which must parse as an integer.
		ninnikuButton.isEnabled = isEnableNinniku;
	}
	
}
