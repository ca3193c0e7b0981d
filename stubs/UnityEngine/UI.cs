// Stand-in for Unity's UI (Unity 4.6 API: UnityEngine.UI graphics and buttons, Canvas, RectTransform, the buttons' UnityEvents): state only, nothing is drawn or laid out; a button is clicked by a press and release over its rect.
namespace UnityEngine
{
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	// anchoredPosition is read as the local x/y (anchors at the parent's pivot).
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		static Material s_DefaultMaterial;
		[SerializeField]
		Color m_Color = Color.white;
		[SerializeField]
		Material m_Material;

		// Unity's default UI material is one shared material.
		public static Material defaultGraphicMaterial
		{
			get
			{
				if (s_DefaultMaterial == null)
					s_DefaultMaterial = new Material { name = "Default UI Material" };
				return s_DefaultMaterial;
			}
		}

		public virtual Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public virtual Material material
		{
			get { return m_Material != null ? m_Material : defaultGraphicMaterial; }
			set { m_Material = value; }
		}

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";
		public Font font;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Button : MonoBehaviour
	{
		[System.Serializable]
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		bool m_Pressed;

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
		}

		// Unity's event system, for this button: a press and release of Fire1 over its rect clicks it.
		void Update()
		{
			if (Input.GetButtonDown("Fire1"))
				m_Pressed = Over(Input.mousePosition);
			if (Input.GetButtonUp("Fire1") && m_Pressed)
			{
				m_Pressed = false;
				if (Over(Input.mousePosition))
					m_OnClick.Invoke();
			}
		}

		// The rect (sizeDelta about the pivot) seen through its canvas's camera, or in screen pixels on an overlay canvas.
		bool Over(Vector3 p)
		{
			Camera cam = null;
			for (Transform t = transform; t != null && cam == null; t = t.parent)
				if (t.GetComponent<Canvas>() != null)
					cam = t.GetComponent<Canvas>().worldCamera;
			Vector2 half = ((RectTransform)transform).sizeDelta * 0.5f;
			Vector3 a = transform.TransformPoint(-half.x, -half.y, 0f), b = transform.TransformPoint(half.x, half.y, 0f);
			if (cam != null)
			{
				a = cam.WorldToScreenPoint(a);
				b = cam.WorldToScreenPoint(b);
			}
			return p.x >= Mathf.Min(a.x, b.x) && p.x <= Mathf.Max(a.x, b.x) && p.y >= Mathf.Min(a.y, b.y) && p.y <= Mathf.Max(a.y, b.y);
		}
	}
}

namespace UnityEngine.Events
{
	// A call set in the Inspector: a public method of the target by name, with the argument set there if it takes one.
	[System.Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
	}

	[System.Serializable]
	public class UnityEvent
	{
		[SerializeField]
		protected System.Collections.Generic.List<PersistentCall> m_Calls = new System.Collections.Generic.List<PersistentCall>();

		// The Inspector's wiring (UnityEventTools.AddPersistentListener in the editor).
		public void AddPersistentListener(Object target, string methodName, object argument = null)
		{
			m_Calls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
		}

		public void Invoke()
		{
			foreach (PersistentCall c in m_Calls)
				if (c.target != null)
				{
					System.Reflection.MethodInfo m = c.target.GetType().GetMethod(c.methodName);
					m.Invoke(c.target, m.GetParameters().Length == 0 ? null : new[] { c.argument });
				}
		}
	}
}
