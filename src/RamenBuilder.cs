/*
 * Builds a ramen picture from sprites. SetData clears the children, looks up the noodle, the soup
 * and each topping in the master item list, and starts one SpriteLoader load per part, counting
 * them in count_. Each load callback places its sprite and calls OnLoaded, which counts down; at
 * zero it destroys the optional indicator and sets loadEnd. Update then calls the onLoaded
 * callback once, when the count is zero. posList is static and shared by all instances, and it is
 * built on the first Awake.
 */
using UnityEngine;

public class RamenBuilder : MonoBehaviour {
	private int count_ = 0;
	private GameObject indicator_;
	private OnLoadedDelegate onLoaded_ = null;
	public bool loadEnd = false;
	
	public delegate void OnLoadedDelegate();

	/// <summary>
	/// Offsets indexed by a topping's ToppingPosition; their y is negated when applied.
	/// </summary>
	private static Vector2[] posList;
	void Awake() {
		if(posList == null ) {
			
			posList = new Vector2[23] {
				new Vector2(0, 1),
				new Vector2(0, 1),
				new Vector2(0, 1),
				new Vector2(0.05f, -73.65f),
				new Vector2(73, -72.25f),
				new Vector2(74.5f, 0.9f),
				new Vector2(73, 73.75f),
				new Vector2(0.05f, 75.35f),
				new Vector2(-73, 73.75f),
				new Vector2(-74.45f, 0.85f),	// 9
				new Vector2(-73, -72.25f) ,
				new Vector2(0, -149.25f),		// 11
				new Vector2(150, 0.75f),		// 12
				new Vector2(0.5f, 151.25f),		// 13
				new Vector2(-150, 0.75f),		// 14
				new Vector2(33.05f, -127.05f),
				new Vector2(129.35f, 34),
				new Vector2(-33, 129.8f),
				new Vector2(-129.35f, -32.25f),
				new Vector2(106.3f, -105.45f),
				new Vector2(106.3f, 106.65f),
				new Vector2(-105.85f, 107.4f),
				new Vector2(-105.8f, -104.75f),
			};
		}
	}

	void Update()
	{
		if(onLoaded_ != null ) {
			// Calls onLoaded_ once when count_ reaches 0.
			if(count_ == 0) {
				// The callback is cleared before it is called, so a new callback stored by a
				// SetData call inside cb survives.
				OnLoadedDelegate cb = onLoaded_;
				onLoaded_ = null;
				cb();
			}
		}

	}
	
	public void	OnLoaded()
	{
		--count_;
		if(count_ == 0)
		{
			if(indicator_ != null) {
				Destroy(indicator_);
			}
			loadEnd = true;
		}
		
	}
	public void Clear()
	{
		// Destroy finishes at the end of the frame, so iterating the children while destroying
		// them is fine, and the old indicator goes too.
		foreach( Transform t in transform) {
			Destroy(t.gameObject);
		}
		
	}
	
	public void SetData(SlotItemRamen ramen, bool useIndicator=true, OnLoadedDelegate onLoaded=null)	{
		
		count_ = 0;
		onLoaded_ = onLoaded;
		Clear();
		ItemList itemList = StatusAccessor.Status.Master.ItemList;
        ItemNoodle noodle;
        ItemSoupRecipe soup;
		ItemTopping topping;
		
		noodle = itemList.GetItem<ItemNoodle>("2",ramen.NoodleSubCategoryId, ramen.NoodleId);
		
		// With no subcategory, the second character of SoupId is used, so "a3x" gives "3". SoupId
		// must have at least two characters.
		soup = itemList.GetItem<ItemSoupRecipe>("1",string.IsNullOrEmpty(ramen.SoupSubCategoryId)?ramen.SoupId.Substring(1,1):ramen.SoupSubCategoryId, ramen.SoupId);
		
		SpriteLoader.LoadSprite(gameObject,noodle.URL,delegate(bool success, Object obj) {
			if(obj != null) {
				GameObject go = obj as GameObject;
				if(go != null ) {
					go.transform.localPosition = new Vector3(0,0,0);
				}
			}
			OnLoaded();
		});
		++count_;
		SpriteLoader.LoadSprite(gameObject,soup.URL,delegate(bool success, Object obj) {
			if(obj != null) {
				GameObject go = obj as GameObject;
				if(go != null) {
					// The soup sits 0.001 in front of the noodle at z 0 and is drawn at 80% alpha.
					go.transform.localPosition = new Vector3(0,0,-0.001f);
					UISprite s = go.GetComponent<UISprite>();
					if(s != null) {
						s.alpha = 0.8f;
					}
				}
			}
			OnLoaded();
		});
		++count_;
		
		
		foreach(SlotItemRamen.Topping t in ramen.Toppings)	{
			topping = itemList.GetItem<ItemTopping>("4",t.ToppingCategoryId,t.ToppingId);
			
			SpriteLoader.LoadSprite(gameObject,topping.URL,delegate(bool success, Object obj) {
				if(obj != null ) {
					GameObject go = obj as GameObject;
					if(go != null) {
						Vector2 pos = posList[t.ToppingPosition];
						
						// ToppingPosition 11 reads (0, -149.25) and is placed at (0, 149.25).
						// ZIndex 0 gives z -0.002, which is in front of the soup.
						go.transform.localPosition = new Vector3(pos.x,-pos.y,-0.001f * (2+t.ToppingZIndex) );
						// This sets the world rotation in 45° steps, so an angle of 2 gives 90°.
						go.transform.rotation = Quaternion.Euler( 0,0,t.ToppingAngle * 45.0f);
					}
				}
				OnLoaded();
			});
			++count_;
		}
		if(useIndicator) {
			indicator_ = Instantiate( Resources.Load("Indicator"),new Vector3(0,0,-1),Quaternion.identity) as GameObject;
			if(indicator_ != null ) {
				indicator_.transform.parent = gameObject.transform;
				// The indicator is a child, so both OnLoaded and Clear remove it.
				indicator_.transform.localPosition = new Vector3(0,0,-1);
				indicator_.transform.localScale = Vector3.one;
			}
		}
	}}
