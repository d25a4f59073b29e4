// Stand-in for the Unity engine: colliders, bodies, renderers, particle emitters and the box physics that
// the game's scripts call. Boxes are world position ± world scale / 2, in x and y.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal float left { get { return transform.position.x - transform.lossyScale.x / 2; } }
		internal float right { get { return transform.position.x + transform.lossyScale.x / 2; } }
		internal float bottom { get { return transform.position.y - transform.lossyScale.y / 2; } }
		internal float top { get { return transform.position.y + transform.lossyScale.y / 2; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class GUITexture : Behaviour
	{
	}

	public class Texture2D : Object
	{
	}

	// Like a one-shot emitter set to remove itself: its object goes once maxEnergy seconds have passed.
	public class ParticleEmitter : MonoBehaviour
	{
		public float minSize, maxSize, minEnergy, maxEnergy;
		float born = -1;

		void Update()
		{
			if (born < 0) born = Time.time;
			if (Time.time - born >= maxEnergy) Destroy(gameObject);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// Hits the nearest box that the ray enters within the distance (a box that holds the origin is not hit).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = distance + 0.01f;
			float len = (float)System.Math.Sqrt(direction.x * direction.x + direction.y * direction.y);
			float dx = direction.x / len, dy = direction.y / len;
			foreach (Collider c in Host.colliders()) {
				if (c.left < origin.x && origin.x < c.right && c.bottom < origin.y && origin.y < c.top) continue;
				float near = 0, far = float.MaxValue;
				if (!slab(origin.x, dx, c.left, c.right, ref near, ref far) || !slab(origin.y, dy, c.bottom, c.top, ref near, ref far)) continue;
				if (near <= best) {
					best = near;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static bool slab(float o, float d, float min, float max, ref float near, ref float far)
		{
			if (d == 0) return o >= min && o <= max;
			float a = (min - o) / d, b = (max - o) / d;
			near = System.Math.Max(near, System.Math.Min(a, b));
			far = System.Math.Min(far, System.Math.Max(a, b));
			return near <= far;
		}
	}
}
