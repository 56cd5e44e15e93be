// Stand-in for the engine's physics, as plain axis-aligned boxes: Collider, BoxCollider,
// CharacterController, Rigidbody, Collision, Physics.Raycast and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4
	}

	public abstract class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal abstract Vector3 HalfSize { get; }
		internal abstract Vector3 Middle { get; }

		internal Vector3 Min { get { return Middle - HalfSize; } }
		internal Vector3 Max { get { return Middle + HalfSize; } }

		internal bool HasBody
		{
			get { return this is CharacterController || GetComponent<Rigidbody>() != null; }
		}

		protected Vector3 Scaled(Vector3 half)
		{
			Vector3 scale = transform.lossyScale;
			return new Vector3(Math.Abs(half.x * scale.x), Math.Abs(half.y * scale.y), Math.Abs(half.z * scale.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 HalfSize { get { return Scaled(size / 2); } }
		internal override Vector3 Middle { get { return transform.TransformPoint(center); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2;
		public CollisionFlags collisionFlags;
		public Vector3 velocity;

		/// <summary>
		/// The controller is an axis-aligned box here, where Unity uses a capsule: half-width
		/// radius and half-height at least radius, so the defaults (radius 0.5, height 2) span 1 ×
		/// 2 × 1 before scale.
		/// </summary>
		internal override Vector3 HalfSize { get { return Scaled(new Vector3(radius, Math.Max(height / 2, radius), radius)); } }
		internal override Vector3 Middle { get { return transform.TransformPoint(center); } }

		public bool isGrounded
		{
			get { return (collisionFlags & CollisionFlags.Below) != 0; }
		}

		/// <summary>
		/// Moves along x, then y, then z, with no step offset or slope limit, whereas Unity's
		/// CharacterController climbs steps and slopes within those settings.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			collisionFlags = Physics.Sweep(this, motion);
			velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			return collisionFlags;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>
		/// A kinematic body's velocity becomes this move over the fixed step.
		/// </summary>
		public void MovePosition(Vector3 target)
		{
			if (isKinematic)
				velocity = (target - position) / Time.fixedDeltaTime;
			position = target;
		}
	}

	/// <summary>
	/// Gives only the other object and its transform; Unity's Collision also carries contact
	/// points, impulse and relative velocity.
	/// </summary>
	public class Collision
	{
		public readonly GameObject gameObject;

		internal Collision(Collider other)
		{
			gameObject = other.gameObject;
		}

		public Transform transform
		{
			get { return gameObject.transform; }
		}
	}

	public static class Physics
	{
		const float Touch = 1e-4f;
		/// <summary>
		/// Starts at zero, so bodies fall only once the host sets it; Unity's default gravity is
		/// (0, -9.81, 0).
		/// </summary>
		public static Vector3 gravity;
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Colliders()
		{
			return Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, ~0);
		}

		/// <summary>
		/// The nearest box that the ray enters within maxDistance; a box that holds the start is
		/// not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero)
				return false;
			bool found = false;
			foreach (Collider box in Colliders())
			{
				if ((layerMask & (1 << box.gameObject.layer)) == 0)
					continue;
				Vector3 min = box.Min, max = box.Max;
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int face = 0;
				for (int axis = 0; axis < 3; axis++)
				{
					if (dir[axis] == 0)
					{
						if (origin[axis] <= min[axis] || origin[axis] >= max[axis])
							exit = float.NegativeInfinity;
						continue;
					}
					float near = ((dir[axis] > 0 ? min[axis] : max[axis]) - origin[axis]) / dir[axis];
					float far = ((dir[axis] > 0 ? max[axis] : min[axis]) - origin[axis]) / dir[axis];
					if (near > enter)
					{
						enter = near;
						face = axis;
					}
					exit = Math.Min(exit, far);
				}
				if (enter < 0 || enter > exit || enter > maxDistance || (found && enter >= hitInfo.distance))
					continue;
				Vector3 normal = Vector3.zero;
				normal[face] = -Math.Sign(dir[face]);
				hitInfo = new RaycastHit { point = origin + dir * enter, normal = normal, distance = enter, collider = box };
				found = true;
			}
			return found;
		}

		/// <summary>
		/// Moves the collider's object axis by axis, each stopped at the first non-trigger box in
		/// the way, and tells which sides were stopped.
		/// </summary>
		internal static CollisionFlags Sweep(Collider mover, Vector3 motion)
		{
			CollisionFlags flags = CollisionFlags.None;
			List<GameObject> own = Engine.Tree(mover.gameObject);
			List<Collider> others = Colliders().Where(c => !c.isTrigger && !own.Contains(c.gameObject)).ToList();
			for (int axis = 0; axis < 3; axis++)
			{
				float move = motion[axis];
				if (move == 0)
					continue;
				Vector3 min = mover.Min, max = mover.Max;
				bool stopped = false;
				foreach (Collider other in others)
				{
					Vector3 otherMin = other.Min, otherMax = other.Max;
					bool across = true;
					for (int a = 0; a < 3; a++)
						if (a != axis && (otherMin[a] >= max[a] - Touch || otherMax[a] <= min[a] + Touch))
							across = false;
					float gap = move > 0 ? otherMin[axis] - max[axis] : min[axis] - otherMax[axis];
					if (across && gap > -Touch && gap < Math.Abs(move))
					{
						move = Math.Sign(move) * Math.Max(gap, 0);
						stopped = true;
					}
				}
				if (stopped)
					flags |= axis != 1 ? CollisionFlags.Sides : motion.y < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				Vector3 step = Vector3.zero;
				step[axis] = move;
				mover.transform.position += step;
			}
			return flags;
		}

		/// <summary>
		/// Runs after FixedUpdate: bodies fall and move, then the trigger and collision messages go
		/// out.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody body in Engine.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (body.isKinematic)
					continue;
				if (body.useGravity)
					body.velocity += gravity * Time.fixedDeltaTime;
				Vector3 motion = body.velocity * Time.fixedDeltaTime;
				Collider box = body.collider;
				if (box == null || !box.enabled || box.isTrigger)
				{
					body.position += motion;
					continue;
				}
				Vector3 start = body.position;
				Sweep(box, motion);
				Vector3 moved = body.position - start;
				for (int axis = 0; axis < 3; axis++)
					if (Math.Abs(moved[axis]) < Math.Abs(motion[axis]) - 1e-6f)
						body.velocity = AxisZeroed(body.velocity, axis);
			}
			Contacts();
		}

		static Vector3 AxisZeroed(Vector3 v, int axis)
		{
			v[axis] = 0;
			return v;
		}

		/// <summary>
		/// Sends only OnTriggerEnter, OnTriggerExit and OnCollisionEnter; Unity also sends the Stay
		/// messages and OnCollisionExit.
		/// </summary>
		static void Contacts()
		{
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				foreach (Collider b in all.Skip(i + 1))
				{
					Collider a = all[i];
					if (a.gameObject == b.gameObject || !(a.HasBody || b.HasBody))
						continue;
					bool trigger = a.isTrigger || b.isTrigger;
					float reach = trigger ? -Touch : Touch;
					Vector3 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
					bool meet = true;
					for (int axis = 0; axis < 3; axis++)
						if (aMin[axis] >= bMax[axis] + reach || bMin[axis] >= aMax[axis] + reach)
							meet = false;
					bool before = contacts.Contains((a, b)) || contacts.Contains((b, a));
					if (!meet)
					{
						if (trigger && before)
							Pair(a, b, "OnTriggerExit");
						continue;
					}
					now.Add((a, b));
					if (!before)
						Pair(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
				}
			contacts = now;
		}

		static void Pair(Collider a, Collider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			a.gameObject.SendMessage(message, collision ? (object)new Collision(b) : b, SendMessageOptions.DontRequireReceiver);
			b.gameObject.SendMessage(message, collision ? (object)new Collision(a) : a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
