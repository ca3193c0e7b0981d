// Stand-in for the Unity engine's object model and player loop (Unity 4.6 API): objects, components, lifecycle, coroutines, time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_Id = ++s_NextId;
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_Destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn)
				return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			return o is Object ob ? this == ob : o == null && m_Destroyed;
		}

		public override int GetHashCode()
		{
			return m_Id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj))
				return;
			// A GameObject under a root marked by MarkAsset is queued here like any scene object,
			// whereas Unity will not destroy an asset through Destroy and logs an error instead.
			PlayerLoop.s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// Each Instantiate overload passes a null original on to Clone, which fails with a
		/// NullReferenceException, whereas Unity throws an ArgumentException saying that the object
		/// to instantiate is null.
		/// </summary>
		public static Object Instantiate(Object original)
		{
			return PlayerLoop.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return PlayerLoop.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)PlayerLoop.Clone(original, null, null);
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsAssignableFrom(typeof(GameObject)))
					list.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed)
						list.Add(c);
			}
			return list.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public enum Space
	{
		Self = 1
	}

	public class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		Transform m_Transform;
		/// <summary>
		/// Any string is accepted in this stub, whereas Unity throws when the assigned tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, whereas Unity reports an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = (Transform)AddComponentInternal(typeof(Transform), false);
			PlayerLoop.s_All.Add(this);
		}

		internal GameObject(string name, Transform transform)
		{
			this.name = name;
			m_Transform = transform;
			transform.m_GameObject = this;
			m_Components.Add(transform);
			PlayerLoop.s_All.Add(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_Destroyed || !m_ActiveSelf)
					return false;
				Transform p = m_Transform.parent;
				return p == null ? !m_IsAsset : p.gameObject.activeInHierarchy;
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			List<Behaviour> before = PlayerLoop.LiveBehaviours(this);
			m_ActiveSelf = value;
			PlayerLoop.Refresh(this, before);
		}

		internal Component AddComponentInternal(Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			if (c is Transform t && m_Transform != null)
				return m_Components[0] = m_Transform = m_Transform.ReplaceBy(t);
			if (c is MonoBehaviour)
				PlayerLoop.InitSerialized(c);
			m_Components.Add(c);
			if (wake)
				PlayerLoop.Wake(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			return AddComponentInternal(type, true);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (type.IsInstanceOfType(c) && !c.m_Destroyed)
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			return m_Components.Where(c => type.IsInstanceOfType(c) && !c.m_Destroyed).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return GetComponents(typeof(T)).Cast<T>().ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentsInChildren(type, false).FirstOrDefault();
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectChildren(this, type, includeInactive, list);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
		}

		static void CollectChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy && !PlayerLoop.IsAsset(go))
				return;
			list.AddRange(go.GetComponents(type));
			foreach (Transform child in go.transform.m_Children.ToArray())
				CollectChildren(child.gameObject, type, includeInactive, list);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!PlayerLoop.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Transform t in transform.GetComponentsInChildren<Transform>(false))
				received |= PlayerLoop.Send(t.gameObject, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in PlayerLoop.SceneObjects())
			{
				if (go.name != parts[0] || !go.activeInHierarchy || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				Transform t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject == null ? null : m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject == null ? "" : m_GameObject.name; }
			set { if (m_GameObject != null) m_GameObject.name = value; }
		}

		public bool active
		{
			get { return gameObject.active; }
			set { gameObject.active = value; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// A RectTransform takes the place of the plain Transform, as in Unity.
		internal Transform ReplaceBy(Transform t)
		{
			t.localPosition = localPosition;
			t.localRotation = localRotation;
			t.localScale = localScale;
			t.m_Parent = m_Parent;
			t.m_Children = m_Children;
			foreach (Transform c in m_Children)
				c.m_Parent = t;
			if (m_Parent != null)
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = t;
			m_Destroyed = true;
			return t;
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get { return m_Parent == null ? this : m_Parent.root; }
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent))
				return;
			Vector3 pos = position;
			Quaternion rot = rotation;
			Vector3 scale = lossyScale;
			List<Behaviour> before = PlayerLoop.LiveBehaviours(gameObject);
			if (!ReferenceEquals(m_Parent, null))
				m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (!ReferenceEquals(p, null))
				p.m_Children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			PlayerLoop.Refresh(gameObject, before);
		}

		static float Div(float a, float b)
		{
			return b == 0f ? a : a / b;
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>
		/// This is the per-axis product of the local scales, so it matches Unity only while no
		/// ancestor combines a rotation with a non-uniform scale; in that case Unity's value comes
		/// from the skewed world matrix.
		/// </summary>
		public Vector3 lossyScale
		{
			get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}

		public Vector3 TransformPoint(float x, float y, float z)
		{
			return TransformPoint(new Vector3(x, y, z));
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			q = Quaternion.Inverse(localRotation) * (q - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		public void Translate(Vector3 v, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.Self ? TransformDirection(v) : v;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 target)
		{
			LookAt(target, Vector3.up);
		}

		public void LookAt(Vector3 target, Vector3 worldUp)
		{
			Vector3 dir = target - position;
			if (dir.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(dir, worldUp);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public int GetChildCount()
		{
			return m_Children.Count;
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the list's ArgumentOutOfRangeException, whereas Unity
			// throws a UnityException saying the child is out of bounds.
			return m_Children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.m_Children.FirstOrDefault(c => c.name == part && !c.m_Destroyed);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void DetachChildren()
		{
			foreach (Transform c in m_Children.ToArray())
				c.parent = null;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				List<Behaviour> before = PlayerLoop.LiveBehaviours(gameObject);
				m_Enabled = value;
				PlayerLoop.Refresh(gameObject, before);
			}
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal float m_ResumeAt;
		internal int m_Frame;
		internal bool m_Done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A coroutine starts here even when the GameObject is inactive, whereas Unity refuses
			// that, logs an error and starts no coroutine.
			return PlayerLoop.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public void Invoke(string methodName, float time)
		{
			PlayerLoop.s_Invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1f });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			PlayerLoop.s_Invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke()
		{
			PlayerLoop.s_Invokes.RemoveAll(i => i.owner == (object)this);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DisallowMultipleComponent : Attribute
	{
	}

	public static class Time
	{
		/// <summary>
		/// Every Frame advances unscaled time by exactly this step, whereas in Unity a frame lasts
		/// as long as it actually takes.
		/// </summary>
		public const float FrameStep = 1f / 60f;
		internal static float s_Time, s_FixedTime, s_DeltaTime, s_Real;
		internal static bool s_InFixed;
		internal static int s_Frame;
		static float s_TimeScale = 1f;

		public static float time { get { return s_InFixed ? s_FixedTime : s_Time; } }
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
		/// <summary>
		/// The value is fixed at 0.02 and read-only in this stub, whereas scripts can set it in
		/// Unity.
		/// </summary>
		public static float fixedDeltaTime { get; } = 0.02f;
		/// <summary>
		/// This grows by FrameStep on each Frame rather than following the wall clock as it does in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Real; } }
		public static int frameCount { get { return s_Frame; } }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0f, value); }
		}
	}

	// The host's side of the engine: scene loading, the frame loop and the bookkeeping behind the objects above.
	public static class PlayerLoop
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at;
			public float repeat;
		}

		internal static List<GameObject> s_All = new List<GameObject>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<Invocation> s_Invokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool s_Loading;
		static List<MonoBehaviour> s_Live = new List<MonoBehaviour>();
		static Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject go in s_All)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
					c.m_Destroyed = true;
			}
			s_All.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			s_Live.Clear();
			s_Loading = false;
			Time.s_Time = Time.s_FixedTime = Time.s_DeltaTime = Time.s_Real = 0f;
			Time.s_Frame = 0;
			Time.timeScale = 1f;
			Physics.ResetState();
			Input.Clear();
			Resources.ClearRegistered();
			Application.isQuitRequested = false;
		}

		public static void BeginScene()
		{
			s_Loading = true;
		}

		public static void EndScene()
		{
			s_Loading = false;
			foreach (GameObject go in SceneObjects().ToArray())
				foreach (Component c in go.m_Components.ToArray())
					Wake(c);
		}

		public static void MarkAsset(GameObject go)
		{
			if (go.transform.parent == null)
				go.m_IsAsset = true;
		}

		public static bool IsAsset(GameObject go)
		{
			return go.transform.root.gameObject.m_IsAsset;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_All.ToArray())
				if (!go.m_Destroyed && !go.transform.root.gameObject.m_IsAsset)
					yield return go;
		}

		internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
		{
			string key = type.FullName + ":" + name + withArg;
			MethodInfo m;
			if (!s_Methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length == (withArg ? 1 : 0) ? 0 : 1).FirstOrDefault();
				s_Methods[key] = m;
			}
			return m;
		}

		static object Call(MonoBehaviour mb, string name, object arg = null, bool withArg = false)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg && arg != null);
			if (m == null)
				return null;
			object result = null;
			try
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
					args = new object[] { Coerce(arg, ps[0].ParameterType) };
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			if (result is IEnumerator routine)
				StartCoroutine(mb, routine);
			return result;
		}

		static object Coerce(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg))
				return arg;
			if (arg is IConvertible && (type.IsPrimitive || type.IsEnum))
				return type.IsEnum ? Enum.ToObject(type, arg) : Convert.ChangeType(arg, type);
			return arg;
		}

		internal static bool Send(GameObject go, string name, object arg)
		{
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed || FindMethod(mb.GetType(), name) == null)
					continue;
				received = true;
				Call(mb, name, arg, true);
			}
			return received;
		}

		internal static List<Behaviour> LiveBehaviours(GameObject go)
		{
			List<Behaviour> list = new List<Behaviour>();
			if (go == null || s_Loading || go.transform == null)
				return list;
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
				foreach (Component c in t.gameObject.m_Components)
					if (c is MonoBehaviour mb && mb.m_OnEnableCalled)
						list.Add(mb);
			return list;
		}

		// After an activation change under go: Awake what is newly active, OnEnable/OnDisable what changed.
		internal static void Refresh(GameObject go, List<Behaviour> before)
		{
			if (s_Loading || go == null)
				return;
			foreach (Behaviour b in before)
				if (b is MonoBehaviour mb && !(mb.m_Enabled && mb.gameObject.activeInHierarchy))
					Disable(mb);
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true))
				foreach (Component c in t.gameObject.m_Components.ToArray())
					Wake(c);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled)
				return;
			mb.m_OnEnableCalled = false;
			Call(mb, "OnDisable");
			s_Coroutines.RemoveAll(c => c.m_Owner == mb && !mb.gameObject.activeInHierarchy && Stop(c));
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || s_Loading || mb.m_Destroyed || !mb.gameObject.activeInHierarchy)
				return;
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				s_Live.Add(mb);
				Call(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				Call(mb, "OnEnable");
			}
		}

		internal static bool Stop(Coroutine c)
		{
			c.m_Done = true;
			return true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner };
			if (routine == null)
			{
				c.m_Done = true;
				return c;
			}
			c.m_Stack.Push(routine);
			s_Coroutines.Add(c);
			Step(c);
			return c;
		}

		// Runs the coroutine until its next yield and records what it waits for.
		static void Step(Coroutine c)
		{
			while (!c.m_Done)
			{
				if (c.m_Owner.m_Destroyed)
				{
					c.m_Done = true;
					break;
				}
				IEnumerator it = c.m_Stack.Peek();
				bool more;
				try
				{
					more = it.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					c.m_Done = true;
					break;
				}
				if (!more)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count == 0)
						c.m_Done = true;
					continue;
				}
				object y = it.Current;
				if (y is IEnumerator nested)
				{
					c.m_Stack.Push(nested);
					continue;
				}
				c.m_Wait = y;
				c.m_Frame = Time.frameCount;
				if (y is WaitForSeconds w)
					c.m_ResumeAt = Time.time + w.m_Seconds;
				break;
			}
			if (c.m_Done)
				s_Coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, string phase)
		{
			object w = c.m_Wait;
			if (w is WaitForSeconds)
				return phase == "update" && Time.time >= c.m_ResumeAt;
			if (w is WaitForEndOfFrame)
				return phase == "end";
			if (w is WaitForFixedUpdate)
				return phase == "fixed";
			if (w is Coroutine other)
				return phase == "update" && other.m_Done;
			if (w != null)
			{
				PropertyInfo p = w.GetType().GetProperty("isDone");
				if (p != null)
					return phase == "update" && (bool)p.GetValue(w);
			}
			return phase == "update" && Time.frameCount > c.m_Frame;
		}

		static void RunCoroutines(string phase)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && Ready(c, phase))
				{
					c.m_Wait = null;
					Step(c);
				}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (MonoBehaviour mb in s_Live.ToArray())
				if (!mb.m_Destroyed && mb.m_Enabled && mb.gameObject.activeInHierarchy)
					yield return mb;
		}

		static void CallAll(string name)
		{
			foreach (MonoBehaviour mb in Running())
				if (mb.m_Started && mb.m_Enabled && mb.gameObject.activeInHierarchy)
					Call(mb, name);
		}

		public static void Frame()
		{
			Time.s_Frame++;
			Time.s_Real += Time.FrameStep;
			Time.s_DeltaTime = Time.FrameStep * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Time.s_InFixed = true;
			// Start runs only after this loop, and CallAll skips any script whose m_Started is
			// unset, so a script starting this frame misses the frame's fixed steps; Unity calls
			// Start before a script's first FixedUpdate.
			while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time)
			{
				Time.s_FixedTime += Time.fixedDeltaTime;
				CallAll("FixedUpdate");
				Physics.SimulateTriggers();
				RunCoroutines("fixed");
			}
			Time.s_InFixed = false;
			foreach (MonoBehaviour mb in Running())
				if (!mb.m_Started)
				{
					mb.m_Started = true;
					Call(mb, "Start");
				}
			CallAll("Update");
			RunCoroutines("update");
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.at > Time.time || !s_Invokes.Contains(i))
					continue;
				if (i.repeat > 0f)
					i.at += i.repeat;
				else
					s_Invokes.Remove(i);
				if (i.owner.m_Destroyed)
					s_Invokes.Remove(i);
				else if (FindMethod(i.owner.GetType(), i.method) == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else if (i.owner.gameObject.activeInHierarchy)
					Call(i.owner, i.method);
			}
			CallAll("LateUpdate");
			RunCoroutines("end");
			// Pending destroys run here, after LateUpdate and after the end-of-frame coroutines,
			// whereas Unity finishes them before rendering, so its end-of-frame coroutines no
			// longer see the destroyed objects.
			foreach (KeyValuePair<Object, float> d in s_PendingDestroy.ToArray())
				if (d.Value <= Time.time)
				{
					s_PendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += Time.FrameStep)
				Frame();
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = obj as Component;
				if (c == null)
				{
					// An asset (a texture, a material...): it is gone.
					obj.m_Destroyed = true;
					return;
				}
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					if (mb.m_Awoken)
						Call(mb, "OnDestroy");
				}
				// A Transform passed to Destroy also takes this path and is removed from its
				// GameObject, whereas Unity refuses to destroy a Transform component and logs an
				// error that asks for the GameObject to be destroyed instead.
				c.m_Destroyed = true;
				c.gameObject.m_Components.Remove(c);
				s_Coroutines.RemoveAll(x => x.m_Owner == (object)c && Stop(x));
				return;
			}
			foreach (Transform t in go.transform.GetComponentsInChildren<Transform>(true).Reverse())
			{
				foreach (Component c in t.gameObject.m_Components.ToArray())
					if (c is MonoBehaviour mb)
						DestroyNow(mb);
				foreach (Component c in t.gameObject.m_Components)
					c.m_Destroyed = true;
				t.gameObject.m_Destroyed = true;
				s_All.Remove(t.gameObject);
			}
			if (go.transform.m_Parent != null)
				go.transform.m_Parent.m_Children.Remove(go.transform);
		}

		// Instantiate: a deep copy of the hierarchy; references inside it point at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original is Component comp ? comp.gameObject : original as GameObject;
			if (src == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, original.GetType(), typeof(Object), new Dictionary<Object, Object>(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			bool loading = s_Loading;
			s_Loading = true;
			GameObject root = CloneObject(src, null, map);
			root.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component c)
					CopyComponent(c, (Component)pair.Value, map);
			root.transform.localPosition = src.transform.localPosition;
			root.transform.localRotation = src.transform.localRotation;
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			s_Loading = loading;
			if (!s_Loading)
				foreach (Transform t in root.transform.GetComponentsInChildren<Transform>(true))
					foreach (Component c in t.gameObject.m_Components.ToArray())
						Wake(c);
			return original is Component ? map[original] : root;
		}

		static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			Transform tr = (Transform)Activator.CreateInstance(src.transform.GetType());
			GameObject go = new GameObject(src.name, tr);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			map[src.transform] = tr;
			if (parent != null)
			{
				tr.m_Parent = parent;
				parent.m_Children.Add(tr);
			}
			foreach (Component c in src.m_Components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.m_GameObject = go;
					go.m_Components.Add(copy);
					map[c] = copy;
				}
			foreach (Transform child in src.transform.m_Children)
				CloneObject(child.gameObject, tr, map);
			return go;
		}

		static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is MonoBehaviour)
			{
				((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled;
				CopyFields(src, dst, src.GetType(), typeof(MonoBehaviour), map, false);
			}
			else
				CopyFields(src, dst, src.GetType(), typeof(Component), map, true);
		}

		static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<Object, Object> map, bool all)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.Name == "m_Parent" || f.Name == "m_Children" || f.IsDefined(typeof(NonSerializedAttribute), false) && !all)
						continue;
					// Public readonly fields are copied as well, whereas Unity does not serialize
					// readonly fields, so its clone keeps the value that its own constructor set.
					if (all || f.IsPublic || f.IsDefined(typeof(SerializeField), false))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		// As Unity's serializer leaves them: no serialized string, array, list, curve or serializable class is null, in the script or in
		// the arrays and serializable classes it holds (three deep here). The host's `given`, if any, then has its say on each field and
		// element: given its type and value, it returns the value to keep.
		public static void InitSerialized(object o, Func<Type, object, object> given = null)
		{
			InitSerialized(o, given, 0);
		}

		static void InitSerialized(object o, Func<Type, object, object> given, int depth)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					object v = f.GetValue(o), kept = Serialized(f.FieldType, v, given, depth);
					if (!ReferenceEquals(kept, v))
						f.SetValue(o, kept);
				}
		}

		static object Serialized(Type type, object v, Func<Type, object, object> given, int depth)
		{
			if (v == null)
				v = Blank(type);
			if (given != null)
				v = given(type, v);
			if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
				for (int i = 0; i < a.Length; i++)
				{
					object e = a.GetValue(i), kept = Serialized(a.GetType().GetElementType(), e, given, depth);
					if (!ReferenceEquals(kept, e))
						a.SetValue(kept, i);
				}
			else if (v != null && depth < 3 && IsSerializable(v.GetType()))
				InitSerialized(v, given, depth + 1);
			return v;
		}

		static object Blank(Type type)
		{
			if (type == typeof(string))
				return "";
			if (type.IsArray && type.GetArrayRank() == 1)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) || type == typeof(AnimationCurve) || IsSerializable(type) && type.GetConstructor(Type.EmptyTypes) != null)
				return Activator.CreateInstance(type);
			return null;
		}

		static bool IsSerializable(Type type)
		{
			return type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type.Namespace == null && !typeof(Object).IsAssignableFrom(type);
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v is AnimationCurve curve)
				return new AnimationCurve(curve.keys);
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum)
				return v;
			if (v is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (v is Array a)
			{
				Array copy = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsPrimitive)
					for (int i = 0; i < a.Length; i++)
						copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			Type type = v.GetType();
			if (v is IList list && type.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object e in list)
					copy.Add(CopyValue(e, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !type.IsValueType && (type.Namespace == null || v is Events.UnityEvent || v is Events.PersistentCall))
			{
				object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			// Any other reference-type value, such as a Dictionary, an instance of a class without
			// [Serializable], or a [Serializable] class in a namespace other than UnityEvent or
			// PersistentCall, stays shared with the original, whereas Unity's clone keeps its own
			// constructor value for types it does not serialize and copies serializable classes in
			// any namespace.
			return v;
		}
	}
}
