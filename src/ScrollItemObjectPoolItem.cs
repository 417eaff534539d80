/*
 * Base class for pooled scroll items; subclasses can override Init and deactive.
 */
using UnityEngine;

public class ScrollItemObjectPoolItem : MonoBehaviour
{
	void Start()
	{

	}

	void Update()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void deactive()
	{
		gameObject.SetActive(false);
	}

}
