// Stands in for the engine's physics: colliders keep their values; nothing is ever hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		/// <summary>
		/// CapsuleCollider gets a zero-size box here, not its shape's world extent as in the
		/// engine.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), Vector3.Scale(size, transform.lossyScale)); } }
	}
	public class CapsuleCollider : Collider { }

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = new RaycastHit(); return false; }
	}
}
