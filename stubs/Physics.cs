// Stand-in for the Unity engine: box colliders, bodies that fall and move by their velocity, exit
// messages and raycasts, and a perspective camera looking along +z. No collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode
	{
		Force,
		VelocityChange
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce(float x, float y, float z)
		{
			AddForce(x, y, z, ForceMode.Force);
		}

		public void AddForce(float x, float y, float z, ForceMode mode)
		{
			Vector3 change = new Vector3(x, y, z);
			velocity += mode == ForceMode.VelocityChange ? change : change * Time.deltaTime;
		}
	}

	// A box of the given size around its object's position, solid or a trigger.
	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger;

		internal bool Overlaps(Collider other)
		{
			Vector3 gap = transform.position - other.transform.position;
			for (int axis = 0; axis < 3; axis++)
			{
				if (Math.Abs(gap[axis]) >= (size[axis] + other.size[axis]) / 2)
					return false;
			}
			return true;
		}

		// The distance along the ray to where it enters the box, or -1.
		internal float Meets(Ray ray)
		{
			float near = 0;
			float far = float.MaxValue;
			for (int axis = 0; axis < 3; axis++)
			{
				float low = transform.position[axis] - size[axis] / 2 - ray.origin[axis];
				float high = low + size[axis];
				if (ray.direction[axis] == 0)
				{
					if (low > 0 || high < 0)
						return -1;
					continue;
				}
				float t1 = low / ray.direction[axis];
				float t2 = high / ray.direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		internal Collider collider;

		public Rigidbody rigidbody { get { return collider.rigidbody; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider body, Collider box)> contacts = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			foreach (Collider box in Engine.All<Collider>())
			{
				float along = box.Meets(ray);
				if (along >= 0 && along <= distance)
				{
					distance = along;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}

		// Moves the bodies, then sends the exit messages of the boxes that they stopped overlapping.
		internal static void Step()
		{
			List<Collider> boxes = Engine.All<Collider>().Where(c => c.rigidbody == null).ToList();
			var now = new HashSet<(Collider body, Collider box)>();
			foreach (Rigidbody body in Engine.All<Rigidbody>())
			{
				if (!body.isKinematic)
				{
					if (body.useGravity)
						body.velocity.y -= 9.81f * Time.deltaTime;
					body.transform.position += body.velocity * Time.deltaTime;
				}
				Collider own = body.gameObject.GetComponent<Collider>();
				if (own != null)
					now.UnionWith(boxes.Where(own.Overlaps).Select(box => (own, box)));
			}
			foreach (var (body, box) in contacts.Except(now).ToList())
			{
				if (body.gameObject.destroyed || box.gameObject.destroyed)
					continue;
				if (box.isTrigger)
				{
					foreach (MonoBehaviour script in box.gameObject.components.OfType<MonoBehaviour>())
						script.Send("OnTriggerExit", body);
				}
				else
				{
					foreach (MonoBehaviour script in body.gameObject.components.OfType<MonoBehaviour>())
						script.Send("OnCollisionExit", new Collision { gameObject = box.gameObject });
				}
			}
			contacts = now;
		}
	}

	// Perspective with a vertical field of view of 60 degrees, looking along +z.
	public class Camera : Behaviour
	{
		static readonly float Slope = MathF.Tan(MathF.PI / 6);

		public static Camera main
		{
			get { return Engine.All<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			Vector3 view = ScreenToViewportPoint(point);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(view.x, view.y, 1)) - transform.position);
		}

		public Vector3 ScreenToViewportPoint(Vector3 point)
		{
			return new Vector3(point.x / Screen.width, point.y / Screen.height, point.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 point)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.position + new Vector3((2 * point.x - 1) * Slope * aspect, (2 * point.y - 1) * Slope, 1) * point.z;
		}

		// The screen point in pixels of a world point, with its depth; the host uses it to show where
		// a body is.
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 d = point - transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3((d.x / d.z / Slope / aspect + 1) / 2 * Screen.width, (d.y / d.z / Slope + 1) / 2 * Screen.height, d.z);
		}
	}
}
