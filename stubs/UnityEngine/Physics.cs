// Stand-in for the Unity engine: colliders and Physics. Nothing collides: ray casts hit nothing.
namespace UnityEngine
{
	public struct Ray
	{
		Vector3 direction_;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; direction_ = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get { return direction_; } set { direction_ = value.normalized; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
	}
}
