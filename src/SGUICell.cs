/*
 * Logs debug output when its object is selected or pressed, including the object's index among its
 * parent's children, which is -1 without a parent.
 */
using UnityEngine;

public class SGUICell : MonoBehaviour
{
	
	private Transform myTrans=null;
	
	void Start()
	{
		myTrans=transform;
	}
	                
    void OnSelect(bool input)
    {
		if(input)
		{
			Debug.Log("OnSelect "+input);
			
			Transform	parent=myTrans.parent;
			int			count=-1;
			if(null!=parent)
			{
				int n=0;
				int max=parent.childCount;
				for(;n<max; ++n)
				{
					if(parent.GetChild(n).gameObject == gameObject)
					{
						count=n;
						break;
					}
				}
			}
			Debug.Log("index "+count+" name "+gameObject.name);
		}
    }
	
	void OnPress(bool input)
	{
		if(input)
		{
			Debug.Log("OnPress "+input);
		}
	}
}
