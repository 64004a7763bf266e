// Stands in for the Unity engine: vectors, rotations, colours and the ray cast that the scripts use.
namespace UnityEngine {

	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		// Equal within 1e-5, so a slide that steps onto its target ends.
		public static bool operator ==(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}

		/// <summary>
		/// A critically damped spring: moves toward target, keeping velocity between calls, and
		/// arrives in about smoothTime without passing it.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime) {
			float omega = 2f / Mathf.Max(0.0001f, smoothTime);
			float step = omega * Time.deltaTime;
			float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 output = target + (change + temp) * decay;
			Vector3 before = target - current;
			Vector3 after = output - target;
			if (before.x * after.x + before.y * after.y + before.z * after.z > 0) {
				currentVelocity = zero;
				return target;
			}
			return output;
		}
	}

	/// <summary>
	/// Kept as Euler angles, each in 0..360.
	/// </summary>
	public struct Quaternion {
		private Vector3 euler;

		public Vector3 eulerAngles {
			get { return euler; }
		}

		public static Quaternion identity {
			get { return new Quaternion(); }
		}

		/// <summary>
		/// Only the three angles, wrapped into 0..360, are kept and read back as given. Unity
		/// stores a real quaternion, so its eulerAngles may return a different but equivalent
		/// triple.
		/// </summary>
		public static Quaternion Euler(Vector3 euler) {
			Quaternion q = new Quaternion();
			q.euler = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
			return q;
		}

		static float Wrap(float angle) {
			angle %= 360f;
			return angle < 0 ? angle + 360f : angle;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp(t, 0f, 1f);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		public override string ToString() {
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Abs(float f) {
			return f < 0 ? -f : f;
		}

		public static float Max(float a, float b) {
			return a > b ? a : b;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	/// <summary>
	/// Only the collider is filled in this stub; Unity's hit also reports point, normal and
	/// distance.
	/// </summary>
	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// Hits the nearest active object with a Collider, each a unit box around its object.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
				float enter = Enter(ray, c.transform.position);
				if (enter < nearest) {
					nearest = enter;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		// The distance along the ray where it enters the box, or MaxValue where it misses.
		static float Enter(Ray ray, Vector3 center) {
			// Because near starts at 0, a ray whose origin is inside a box hits it at distance 0.
			// In Unity, a ray does not detect a collider that contains its origin.
			float near = 0, far = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { center.x, center.y, center.z };
			for (int k = 0; k < 3; k++) {
				if (d[k] == 0) {
					if (Mathf.Abs(o[k] - c[k]) > 0.5f) return float.MaxValue;
					continue;
				}
				float t1 = (c[k] - 0.5f - o[k]) / d[k];
				float t2 = (c[k] + 0.5f - o[k]) / d[k];
				near = Mathf.Max(near, t1 < t2 ? t1 : t2);
				far = t1 < t2 ? (t2 < far ? t2 : far) : (t1 < far ? t1 : far);
				if (near > far) return float.MaxValue;
			}
			return near;
		}
	}
}
