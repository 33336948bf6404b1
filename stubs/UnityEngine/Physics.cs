// A plain stand-in for the Unity engine: colliders, wheels, rigid bodies, rays and the plain physics step.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity physics with axis-aligned boxes sized by local scale rather than real
	/// collider shapes: each Step spins wheels from motor and brake torque, moves each rigid body
	/// along z by its wheels' average rpm, and sends enter and exit messages to scripts as boxes
	/// start or stop overlapping.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;

		internal bool Overlaps (Collider other) {
			Vector3 a = transform.position, b = other.transform.position;
			Vector3 sa = transform.localScale, sb = other.transform.localScale;
			return Math.Abs(a.x - b.x) * 2 < sa.x + sb.x && Math.Abs(a.y - b.y) * 2 < sa.y + sb.y && Math.Abs(a.z - b.z) * 2 < sa.z + sb.z;
		}
	}

	public struct WheelHit {
		public Vector3 point;
	}

	public class WheelCollider : Collider {
		internal const float K = 12;
		public float rpm;
		public float motorTorque;
		public float brakeTorque;
		public float radius = 0.4f;
		public float suspensionDistance = 0.2f;

		/// <summary>
		/// Always true in this stub, unlike Unity, which reports whether the wheel actually touches
		/// ground.
		/// </summary>
		public bool isGrounded {
			get { return true; }
		}

		public bool GetGroundHit (out WheelHit hit) {
			hit.point = transform.position - new Vector3(0, radius, 0);
			return true;
		}

		internal void Step () {
			rpm += motorTorque * K * Time.deltaTime;
			float brake = brakeTorque * K * Time.deltaTime;
			rpm = rpm > 0 ? Math.Max(0, rpm - brake) : Math.Min(0, rpm + brake);
		}
	}

	public class Rigidbody : Component {
		public Vector3 centerOfMass;
		internal List<Collider> touching = new List<Collider>();
	}

	public class Collision {
		public Collider collider;
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		internal static List<Collider> Boxes () {
			List<Collider> boxes = new List<Collider>();
			foreach (Collider collider in Object.FindObjectsOfType(typeof(Collider)))
				if (!(collider is WheelCollider))
					boxes.Add(collider);
			return boxes;
		}

		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (Collider box in Boxes()) {
				Vector3 centre = box.transform.position, size = box.transform.localScale;
				float entry = Math.Max(ray.origin.z, centre.z - size.z / 2) - ray.origin.z;
				if (Math.Abs(ray.origin.x - centre.x) * 2 <= size.x && Math.Abs(ray.origin.y - centre.y) * 2 <= size.y && ray.origin.z <= centre.z + size.z / 2 && entry <= nearest) {
					nearest = entry;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}

		internal static void Step () {
			foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody))) {
				float rpm = 0, radius = 0;
				int wheels = 0;
				foreach (WheelCollider wheel in Object.FindObjectsOfType(typeof(WheelCollider)))
					if (wheel.transform.IsPartOf(body.transform)) {
						wheel.Step();
						rpm += wheel.rpm;
						radius = wheel.radius;
						wheels++;
					}
				if (wheels > 0)
					body.transform.position += new Vector3(0, 0, rpm / wheels / 60 * 2 * (float)Math.PI * radius * Time.deltaTime);
				Collider own = body.GetComponent<Collider>();
				if (own != null)
					Touch(own, body.touching);
			}
		}

		static void Touch (Collider own, List<Collider> touching) {
			foreach (Collider other in Boxes()) {
				if (other.transform.IsPartOf(own.transform) || touching.Contains(other))
					continue;
				if (own.Overlaps(other)) {
					touching.Add(other);
					if (own.isTrigger || other.isTrigger) {
						Tell(own, "OnTriggerEnter", other);
						Tell(other, "OnTriggerEnter", own);
					} else {
						Tell(own, "OnCollisionEnter", new Collision { collider = other });
						Tell(other, "OnCollisionEnter", new Collision { collider = own });
					}
				}
			}
			foreach (Collider other in touching.ToArray())
				if (!other.gameObject.inScene || !own.Overlaps(other)) {
					touching.Remove(other);
					if (own.isTrigger || other.isTrigger) {
						Tell(own, "OnTriggerExit", other);
						Tell(other, "OnTriggerExit", own);
					}
				}
		}

		static void Tell (Collider target, string message, object argument) {
			foreach (Component component in target.gameObject.components)
				if (component is MonoBehaviour)
					((MonoBehaviour)component).Send(message, argument);
		}
	}
}
