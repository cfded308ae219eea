// A plain stand-in for the Unity engine: what src/ and a host call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.MathF;

namespace UnityEngine {
	public enum KeyCode { W, A, S, D, U, UpArrow, DownArrow, LeftArrow, RightArrow }

	public struct Vector3(float x, float y, float z) {
		public float x = x, y = y, z = z;
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 back => new(0, 0, -1);
		public static Vector3 left => new(-1, 0, 0);
		public static Vector3 right => new(1, 0, 0);
		public float magnitude => Sqrt(Dot(this, this));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float k) => new(a.x * k, a.y * k, a.z * k);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion(float x, float y, float z, float w) {
		const float Rad = PI / 180;
		public float x = x, y = y, z = z, w = w;
		public static Quaternion identity => new(0, 0, 0, 1);
		public static Quaternion AngleAxis(float rad, Vector3 axis) { var s = axis * Sin(rad / 2); return new(s.x, s.y, s.z, Cos(rad / 2)); }
		public static Quaternion Euler(Vector3 e) => AngleAxis(e.y * Rad, new Vector3(0, 1, 0)) * AngleAxis(e.x * Rad, Vector3.right) * AngleAxis(e.z * Rad, Vector3.forward);
		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
		public Vector3 eulerAngles => new(Deg(Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Deg(Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))), Deg(Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
		static float Deg(float rad) => (rad / Rad % 360 + 360) % 360;
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			var r = b * Inverse(a);
			var v = new Vector3(r.x, r.y, r.z) * (r.w < 0 ? -1 : 1);
			float m = v.magnitude;
			return m < 1e-6f ? b : AngleAxis(2 * Atan2(m, Abs(r.w)) * Math.Clamp(t, 0, 1), v * (1 / m)) * a;
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) { var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q); return new(p.x, p.y, p.z); }
	}

	public record struct Rect(float x, float y, float width, float height);
	public struct RaycastHit { public Transform transform; }
	/// <summary>
	/// Every frame lasts a fixed 0.02 seconds here, whereas Unity's deltaTime varies from frame to
	/// frame.
	/// </summary>
	public static class Time { public static float deltaTime => 0.02f; }
	public static class Screen { public static int width => 800; }

	public class Object {
		/// <summary>
		/// Only the listed components are copied, and shallowly. The original's children are not
		/// cloned, unlike Unity, which clones the whole hierarchy.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			var g = new GameObject(original.name) { tag = original.tag, transform = { localPosition = position, localRotation = rotation } };
			g.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => (Component)c.MemberwiseClone()));
			g.components.ForEach(c => c.gameObject = g);
			return g;
		}
		public static void Destroy(GameObject obj) => obj.destroyed = true;
		public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;
	}

	public class GameObject : Object {
		public string name, tag;
		public Transform transform;
		internal List<Component> components = new();
		internal bool kept, destroyed, started;
		public GameObject(string name, bool inScene = true) {
			this.name = name; transform = AddComponent<Transform>();
			if (inScene) Application.objects.Add(this);
		}
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public void SendMessageUpwards(string methodName, object value) => transform.SendMessageUpwards(methodName, value);
		/// <summary>
		/// A tag that is not defined gives null here rather than an error, unlike Unity, which
		/// throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Application.objects.Where(g => g.tag == tag).ToArray();
		internal void Send(string methodName, params object[] args) {
			foreach (var c in components) c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public void SendMessageUpwards(string methodName, object value) {
			for (var t = transform; t != null; t = t.parent) t.gameObject.Send(methodName, value);
		}
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void LookAt(Transform target) {
			var d = target.position - position;
			rotation = Quaternion.Euler(new Vector3(-Asin(d.y / d.magnitude), Atan2(d.x, d.z), 0) * (180 / PI));
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float drag;
		public bool isKinematic;
		public void AddForce(Vector3 force) { if (!isKinematic) velocity += force * Time.deltaTime; }
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque * Time.deltaTime; }
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public static class Physics {
		static List<Collider> Colliders() => Application.objects.SelectMany(g => g.components.OfType<Collider>()).ToList();
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			foreach (var c in Colliders()) {
				var o = origin - c.transform.position;
				float b = Vector3.Dot(o, direction), k = Vector3.Dot(o, o) - c.radius * c.radius, along = -b - Sqrt(b * b - k);
				if (k > 0 && along >= 0 && along <= distance) { distance = along; hit.transform = c.transform; }
			}
			return hit.transform != null;
		}
		internal static void Step() {
			foreach (var r in Application.objects.Select(g => g.rigidbody).Where(r => r != null && !r.isKinematic)) {
				r.velocity -= r.velocity * (r.drag * Time.deltaTime);
				r.transform.position += r.velocity * Time.deltaTime;
				var turn = r.angularVelocity * Time.deltaTime;
				if (turn.magnitude > 0) r.transform.rotation = Quaternion.AngleAxis(turn.magnitude, turn * (1 / turn.magnitude)) * r.transform.rotation;
			}
			var all = Colliders();
			// Overlap is tested on every step, so OnTriggerEnter repeats each frame while two
			// colliders overlap, unlike Unity, which sends it once on entry. Solid colliders are
			// never pushed apart here, as Unity's would be.
			foreach (var a in all) foreach (var b in all)
				if (a != b && (a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
					a.gameObject.Send("OnTriggerEnter", b);
		}
	}

	public static class Input {
		static HashSet<KeyCode> held = new();
		internal static HashSet<KeyCode> down = new();
		public static void Hold(params KeyCode[] keys) { held = new(keys); down = new(keys); }
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
	}

	public static class GUI {
		public static string click;
		public static List<string> texts = new();
		public static void Box(Rect position, string text) => texts.Add(text);
		/// <summary>
		/// A press is read from the pending click text being a prefix of the label, not from the
		/// mouse as in Unity. It is consumed, so only the first matching button that frame fires.
		/// </summary>
		public static bool Button(Rect position, string text) {
			texts.Add(text);
			if (click == null || !text.StartsWith(click)) return false;
			click = null; return true;
		}
	}

	public static class Application {
		public static List<Action> levels;
		public static List<GameObject> objects = new();
		public static bool quit;
		static int pending = -1;
		public static void LoadLevel(int index) => pending = index;
		public static void Quit() => quit = true;
		public static void Run(float seconds) {
			for (int i = Math.Max(1, (int)Round(seconds / Time.deltaTime)); i > 0; i--) Frame();
		}
		static void Frame() {
			if (pending >= 0) { objects.RemoveAll(g => !g.kept); levels[pending](); pending = -1; }
			var now = objects.ToList();
			foreach (var g in now.Where(g => !g.started)) { g.started = true; g.Send("Start"); }
			now.ForEach(g => g.Send("Update"));
			Physics.Step();
			GUI.texts.Clear();
			now.ForEach(g => g.Send("OnGUI"));
			GUI.click = null;
			Input.down.Clear();
			objects.RemoveAll(g => g.destroyed);
		}
	}
}
