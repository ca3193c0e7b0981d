// Stand-in for Unity's UI (Unity 4.6 API: UnityEngine.UI graphics and buttons, Canvas, RectTransform): state only, nothing is drawn or laid out.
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
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		[SerializeField]
		string m_Text = "";
		public Font font;
		public int fontSize = 14;

		public virtual string text
		{
			get { return m_Text; }
			set { m_Text = value ?? ""; }
		}
	}

	public class Button : MonoBehaviour
	{
	}
}
