using UnityEngine;

/// <summary>
/// A staff member walking into the training or evolve cut-in. iTween sends the arrival
/// (OnFinisedTraining, OnFinisedEvolve) to it; mNum is its place in the walk order.
/// </summary>
public class LaborWalk : MonoBehaviour
{
	public int mNum = 0;

	private bool isMaterial_ = false;
	private bool isLast_ = false;
	private bool isSameAttribute_ = false;
	private bool isSameItem_ = false;

	/// <summary>
	/// Marks a training material: the last one to arrive, and whether it matches the base's
	/// attribute or the base itself.
	/// </summary>
	public void Initialize(bool isLast, int num, bool isSameAttribute, bool isSameItem)
	{
		isMaterial_ = true;
		isLast_ = isLast;
		mNum = num;
		isSameAttribute_ = isSameAttribute;
		isSameItem_ = isSameItem;
	}

	/// <summary>
	/// A material that reaches the base is used up: it goes, playing the match effects, and the
	/// last one ends the training cut-in.
	/// </summary>
	public void OnFinisedTraining()
	{
		if (!isMaterial_)
		{
			return;
		}
		LaborTraining training = LaborTraining.mInstance;
		if (training != null)
		{
			if (isSameAttribute_ && training.mSpecialEffect1Sp != null)
			{
				training.mSpecialEffect1Sp.GotoAndPlay(1);
			}
			if (isSameItem_ && training.mSpecialEffect2Sp != null)
			{
				training.mSpecialEffect2Sp.GotoAndPlay(1);
			}
			if (isLast_)
			{
				training.EffectEnd();
			}
		}
		Sprite sprite = GetComponent<Sprite>();
		if (sprite != null)
		{
			sprite.Remove(true, false);
		}
	}

	/// <summary>
	/// The evolve cut-in is ended by its effect (LaborEvolve.OnLoadedEffect), which also removes
	/// the walkers; their arrival changes nothing.
	/// </summary>
	public void OnFinisedEvolve()
	{
	}
}
