// Stand-in for the Unity engine (not Unity itself): the UI components (Graphic, Text, Image, Button, Slider), the
// EventSystems pointer types and the Standard Assets TouchPad, with the state the scripts read and write.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	/// <summary>value stays between minValue and maxValue, also when the bounds change.</summary>
	public class Slider : MonoBehaviour
	{
		[SerializeField] float m_MinValue, m_MaxValue = 1, m_Value;
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public int pointerId;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public class TouchPad : UnityEngine.MonoBehaviour { }
}
