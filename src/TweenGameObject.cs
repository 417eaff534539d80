/*
 * Runs an iTween ValueTo from 0 to 1 on this GameObject, forwarding each value to
 * onUpdateTweenAnimation and completion to onEndTweenAnimation. Call InitializeTween before
 * StartTween.
 */
using UnityEngine;

public class TweenGameObject : MonoBehaviour
{
	
	object[] args;
	

	
	public void InitializeTween(object[] iArgs = null)
	{
		// iTween calls the onupdate and oncomplete methods on this object by name, so renaming
		// UpdateHandler or EndAnimationHandler breaks the callbacks.
		object[] preArgs = new object[] {"from", 0.0f, "to", 1.0f, "onupdate", "UpdateHandler", "oncomplete", "EndAnimationHandler" };
		args = SGUtils.ConcatObjects(iArgs, preArgs);
	}
	
	public void FinalizeTween()
	{
		onUpdateTweenAnimation = null;
		onUpdateTweenAnimation = null;
	}
    

	public void StartTween()
	{
		iTween.ValueTo(this.gameObject, iTween.Hash(args));
	}
	
	public void ForceEndTween()
	{
		iTween.Stop(this.gameObject);
		
		// Sending the final value 1 before the end callback leaves listeners in the finished
		// state.
		UpdateHandler(1.0f);
		FinalizeTween();
		EndAnimationHandler();
	}
	
	public delegate void OnUpdateTweenAnimation(float iValue);
	public OnUpdateTweenAnimation onUpdateTweenAnimation{get;set;}
	
	public void UpdateHandler(float iValue)
	{
		if(onUpdateTweenAnimation != null)
			onUpdateTweenAnimation(iValue);
	}
	
	public delegate void OnEndTweenAnimation();
	public OnEndTweenAnimation onEndTweenAnimation{get;set;}
	
	public void EndAnimationHandler()
	{
		if(onEndTweenAnimation != null)
			onEndTweenAnimation();
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	

}
