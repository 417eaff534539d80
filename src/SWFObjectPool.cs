/*
 * Recycles Sprite and Shape objects through a scene-wide singleton: Set* clears an object,
 * deactivates it and parks it under the pool's transform, and Get* hands back a parked one
 * reactivated. Without an awakened pool Set* destroys the object and Get* returns null, as it also
 * does when the list is empty, so callers must create a new object on null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SWFObjectPool : MonoBehaviour {
	/// <summary>
	/// Set* refuses only when Count exceeds this, so a list can grow to 101 entries.
	/// </summary>
	private const int MAX_COUNT = 100;

	private class SWF {
		public Library Library;
		public Timeline Timeline;
		public UIAtlas Atlas;
		
		public SWF(Sprite sprite) {
			Library = sprite.library;
			Timeline = sprite.timeline;
			Atlas = sprite.atlas;
		}
	}
	
	private static SWFObjectPool instance_;
	private Transform trans_;

	private List<Sprite> sprites_ = new List<Sprite>();
	private List<Shape> shapes_ = new List<Shape>();
	
	private void Awake() {
		instance_ = this;
		trans_ = transform;
	}
	
	public static void Clear() {
		if(instance_ == null) {
			return;
		}
	}
	
	/// <summary>
	/// Taking index 0 hands out the object pooled longest ago.
	/// </summary>
	public static Sprite GetSprite() {
		if(instance_ == null) {
			return null;
		}
		if(instance_.sprites_.Count > 0) {
			Sprite sprite = instance_.sprites_[0];
			instance_.sprites_.RemoveAt(0);
			sprite.gameObject.SetActive(true);
			return sprite;
		}
		return null;
	}
	
	public static bool SetSprite(Sprite sprite) {
		if(instance_ == null || instance_.sprites_.Count > MAX_COUNT) {
			Destroy(sprite.gameObject);
			return false;
		}
		// The UIPanel is removed so a reused sprite starts without one.
		Destroy(sprite.gameObject.GetComponent<UIPanel>());
		sprite.Clear();
		
		sprite.gameObject.name = "Sprite";
		sprite.gameObject.SetActive(false);
		sprite.transform.parent = instance_.trans_;
		instance_.sprites_.Add(sprite);
		
		return true;
	}
	
	public static Shape GetShape() {
		if(instance_ == null) {
			return null;
		}
		if(instance_.shapes_.Count > 0) {
			Shape shape = instance_.shapes_[0];
			instance_.shapes_.RemoveAt(0);
			shape.gameObject.SetActive(true);
			return shape;
		}
		return null;
	}
	
	public static bool SetShape(Shape shape) {
		if(instance_ == null || instance_.shapes_.Count > MAX_COUNT) {
			Destroy(shape.gameObject);
			return false;
		}
		shape.Clear();
		
		shape.gameObject.name = "Shape";
		shape.gameObject.SetActive(false);
		shape.transform.parent = instance_.trans_;
		instance_.shapes_.Add(shape);
		
		return true;
	}
}
