// Stand-in for the Unity engine (namespace UnityEngine): the members that src/ calls, done simply, plus the host's frame step, input and level builders. No renderer and no real physics: colliders are spheres.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public static implicit operator bool(Object o) => o is GameObject g ? !g.dead : o is Component c && c.gameObject;

		public static void Destroy(GameObject o, float t = 0) => Application.doomed.Add((o, Time.now + t));

		public static Object Instantiate(Component original, Vector3 position, Quaternion rotation) {
			var g = new GameObject(original.gameObject.name) { tag = original.gameObject.tag };
			foreach (var c in original.gameObject.components.Skip(1)) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = g;
				g.components.Add(k);
			}
			g.transform.position = position;
			g.transform.rotation = rotation;
			// Components are copied member by member, so a field that refers to another part of
			// the original still points at the original, unlike Unity, which remaps such
			// references to the new copy.
			return g.transform.GetComponent(original.GetType());
		}

		public static Object FindObjectOfType(Type t) => Application.All<Component>().Find(t.IsInstanceOfType);
	}

	public class GameObject : Object {
		public string name, tag;
		internal bool dead;
		internal List<Component> components = new();

		public GameObject(string name, bool inScene = true) {
			this.name = name;
			AddComponent<Transform>();
			if (inScene) Application.scene.Add(this);
		}

		public Transform transform => (Transform)components[0];

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A component without the named method is skipped silently, whatever the options, whereas
		/// Unity's SendMessage logs an error by default when no component receives it.
		/// </summary>
		public void SendMessage(string name, object value = null) {
			foreach (var c in components.ToList()) Application.Call(c, name, value);
		}

		public static GameObject FindWithTag(string tag) => Application.scene.Find(g => g.tag == tag);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Camera camera => (Camera)GetComponent(typeof(Camera));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public ParticleEmitter particleEmitter => (ParticleEmitter)GetComponent(typeof(ParticleEmitter));

		public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);

		public void SendMessageUpwards(string name, object value, SendMessageOptions options) {
			for (var t = transform; t; t = t.parent) t.gameObject.SendMessage(name, value);
		}
	}

	public enum SendMessageOptions { DontRequireReceiver }

	public class RequireComponent : Attribute {
		/// <summary>
		/// The required type is ignored here, while Unity adds the required component when the
		/// script is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Transform parent;
		public Transform root => parent ? parent.root : this;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

		public void LookAt(Vector3 point, Vector3 worldUp) {
			var f = (point - position).n;
			foreach (var u in new[] { worldUp, up, forward })
				if (N.Vector3.Cross(u.n, f).Length() > 1e-4f * f.Length()) {
					rotation.q = N.Quaternion.CreateFromRotationMatrix(N.Matrix4x4.CreateWorld(default, -f, u.n));
					return;
				}
		}
	}

	public class Camera : Component {
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			// A fixed 800 by 600 screen and a 60-degree vertical view are assumed, where Unity
			// uses the camera's own field of view and the actual screen size.
			float h = (float)Math.Tan(Math.PI / 6) * p.z;
			return transform.position + transform.rotation * new Vector3((p.x / 400 - 1) * h * 4 / 3, (p.y / 300 - 1) * h, p.z);
		}
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class CharacterController : Collider {
		/// <summary>
		/// The stub only moves the controller across the ground, with no gravity and no collisions,
		/// while Unity's SimpleMove applies gravity and stops at colliders.
		/// </summary>
		public void SimpleMove(Vector3 speed) => transform.position += new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class ParticleEmitter : Component {
		public float time;
		public void Simulate(float seconds) => time += seconds;
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Collider otherCollider;
	}

	public static class Physics {
		internal static HashSet<(Collider, Collider)> ignored = new(), touching = new();

		public static void IgnoreCollision(Collider a, Collider b) {
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		internal static void Step(float dt) {
			// Bodies move only by their velocity, with no gravity, whereas a Unity Rigidbody uses
			// gravity by default.
			foreach (var r in Application.All<Rigidbody>()) r.transform.position += r.velocity * dt;
			var all = Application.All<Collider>();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					var (a, b) = (all[i], all[j]);
					if (ignored.Contains((a, b)) || (a.transform.position - b.transform.position).magnitude > a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					bool trigger = a.isTrigger || b.isTrigger, body = a.GetComponent(typeof(Rigidbody)) != null || b.GetComponent(typeof(Rigidbody)) != null;
					foreach (var (x, y) in new[] { (a, b), (b, a) })
						if (trigger) x.gameObject.SendMessage("OnTriggerEnter", y);
						else if (body) x.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { otherCollider = y } } });
				}
			touching = now;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal N.Vector3 n => new(x, y, z);
		public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
		public static Vector3 zero => new();
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public float magnitude => n.Length();
		public float sqrMagnitude => n.LengthSquared();
		public Vector3 normalized => N.Vector3.Normalize(n);
		public static Vector3 operator +(Vector3 a, Vector3 b) => a.n + b.n;
		public static Vector3 operator -(Vector3 a, Vector3 b) => a.n - b.n;
		public static Vector3 operator *(Vector3 a, float f) => a.n * f;
		public static Vector3 operator /(Vector3 a, float f) => a.n / f;
		public static bool operator ==(Vector3 a, Vector3 b) => a.n == b.n;
		public static bool operator !=(Vector3 a, Vector3 b) => a.n != b.n;
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => N.Vector3.Lerp(a.n, b.n, Math.Clamp(t, 0, 1));

		public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			var w = MathF.Acos(Math.Clamp(N.Vector3.Dot(a.normalized.n, b.normalized.n), -1, 1));
			var d = w < 1e-4f ? Lerp(a, b, t) : a.normalized * MathF.Sin((1 - t) * w) + b.normalized * MathF.Sin(t * w);
			return d.normalized * Mathf.Lerp(a.magnitude, b.magnitude, t);
		}
	}

	public struct Quaternion {
		internal N.Quaternion q;

		public static Quaternion Euler(float x, float y, float z) => new() { q = N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new() { q = N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0, 1)) };
		public static Quaternion operator *(Quaternion a, Quaternion b) => new() { q = a.q * b.q };
		public static Vector3 operator *(Quaternion a, Vector3 v) => N.Vector3.Transform(v.n, a.q);
	}

	public static class Mathf {
		public static float Min(float a, float b) => Math.Min(a, b);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
	}

	public static class Time {
		internal static double now;
		public static float time => (float)now;
		public static float deltaTime;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static int touchCount;
		public static HashSet<string> down = new(), held = new();
		public static Dictionary<string, float> axes = new();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetKeyDown(string name) => down.Contains(name);
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application {
		public static Action[] levels;
		public static int loadedLevel;
		public static List<GameObject> scene = new();
		internal static List<(GameObject g, double at)> doomed = new();
		static int next = -1;

		public static void LoadLevel(int level) => next = level;

		public static void Step(float dt) {
			Time.deltaTime = dt;
			Time.now += dt;
			var fresh = All<Behaviour>().FindAll(b => !b.started);
			fresh.ForEach(b => b.started = true);
			foreach (var m in new[] { "Awake", "Main", "Start" }) fresh.ForEach(b => Call(b, m));
			Each("Update");
			Physics.Step(dt);
			Each("LateUpdate");
			foreach (var d in doomed.FindAll(d => d.at <= Time.now)) {
				doomed.Remove(d);
				scene.Remove(d.g);
				d.g.dead = true;
			}
			Input.down.Clear();
			Input.touchCount = 0;
			if (next < 0) return;
			scene.Clear();
			doomed.Clear();
			loadedLevel = next;
			next = -1;
			levels[loadedLevel]();
		}

		public static void Quit() => All<Behaviour>().ForEach(b => Call(b, "OnApplicationQuit"));

		static void Each(string method) => All<Behaviour>().ForEach(b => { if (b.enabled) Call(b, method); });

		internal static List<T> All<T>() => scene.SelectMany(g => g.components).OfType<T>().ToList();

		internal static void Call(object o, string method, object value = null) {
			var m = o.GetType().GetMethod(method);
			var p = m?.GetParameters();
			m?.Invoke(o, p.Length == 0 ? null : new[] { value is IConvertible ? Convert.ChangeType(value, p[0].ParameterType) : value });
		}
	}
}
