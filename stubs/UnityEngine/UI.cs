// Unity engine stand-in: uGUI's components as state (Canvas, CanvasGroup, Graphic, Image, Text, Button, Slider, ScrollRect,
// InputField, GridLayoutGroup). Nothing is drawn; Text measures its preferred size from its text's length and font size.
using System;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class CanvasGroup : Behaviour
	{
		[SerializeField] float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp(value, 0f, 1f); } }
		public bool interactable = true;
		public bool ignoreParentGroups;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public bool raycastTarget = true;
		public virtual Material material { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public virtual void SetNativeSize() { }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp(value, 0f, 1f); } }
		public override void SetNativeSize()
		{
			if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
		}
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
		public int fontSize = 14;
		public TextAnchor alignment;
		public float lineSpacing = 1f;
		public HorizontalWrapMode horizontalOverflow;
		public VerticalWrapMode verticalOverflow;
		public bool resizeTextForBestFit;
		public bool alignByGeometry;
		// a character is as wide as the font size (half for ASCII), a line as high as the font size times the spacing
		public virtual float preferredWidth
		{
			get { return m_Text.Split('\n').Max(l => l.Sum(c => c < 128 ? 0.5f : 1f)) * fontSize; }
		}
		public virtual float preferredHeight { get { return m_Text.Split('\n').Length * fontSize * lineSpacing; } }
	}

	[Serializable]
	public struct ColorBlock
	{
		public Color disabledColor;
		public static ColorBlock defaultColorBlock
		{
			get { return new ColorBlock { disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f) }; }
		}
	}

	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		// interactable, and no CanvasGroup above it says otherwise
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (Transform t = transform; t != null; t = t.parent)
			{
				var group = t.GetComponent<CanvasGroup>();
				if (group != null && group.enabled)
				{
					if (!group.interactable) return false;
					if (group.ignoreParentGroups) break;
				}
			}
			return true;
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
		/// <summary>
		/// The pointer button is not checked here, so any button clicks. Unity's Button ignores all
		/// but the left button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	// a finger on the slider sets its value where the finger is across the slider's rect, and moves it as the finger moves
	public class Slider : Selectable, IPointerDownHandler, IDragHandler
	{
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		public float minValue = 0f, maxValue = 1f;
		public bool wholeNumbers;
		[SerializeField] float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
		public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public virtual float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (wholeNumbers) v = Mathf.RoundToInt(v);
				if (v == m_Value) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
		public virtual void OnPointerDown(PointerEventData eventData) { OnDrag(eventData); }
		/// <summary>
		/// The value maps left to right across the slider's own rect, with no direction setting,
		/// while Unity measures along the handle's container in the slider's direction. For a rect
		/// 200 wide from x 100 at scale 1, with the pointer at 150 and a range of 0–1, the value is
		/// 0.25.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!IsActive() || !IsInteractable()) return;
			RectTransform rt = (RectTransform)transform;
			float left = rt.position.x + rt.rect.xMin * rt.lossyScale.x;
			value = Mathf.Lerp(minValue, maxValue, (eventData.position.x - left) / (rt.rect.width * rt.lossyScale.x));
		}
	}

	public class ScrollRect : UIBehaviour, IDragHandler
	{
		public enum MovementType { Unrestricted, Clamped = 2 }
		public RectTransform content;
		public bool horizontal = true, vertical = true, inertia = true;
		public MovementType movementType;
		public float decelerationRate = 0.135f;

		// a drag moves the content with the pointer, on the axes that scroll
		Vector2 m_PointerStartPosition, m_ContentStartPosition;
		bool m_Dragging;
		public virtual void OnBeginDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			m_PointerStartPosition = eventData.position;
			m_ContentStartPosition = content.anchoredPosition;
			m_Dragging = true;
		}
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive()) return;
			// The content moves by the raw screen delta, with no clamping for Clamped and no
			// inertia. Unity converts the pointer into the view's local space and applies
			// movementType.
			Vector2 pos = m_ContentStartPosition + (eventData.position - m_PointerStartPosition);
			content.anchoredPosition = new Vector2(horizontal ? pos.x : content.anchoredPosition.x, vertical ? pos.y : content.anchoredPosition.y);
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] string m_Text = "";
		public int characterLimit;
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public string text
		{
			get { return m_Text; }
			set
			{
				string v = value ?? "";
				if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
				if (v == m_Text) return;
				m_Text = v;
				m_OnValueChanged.Invoke(v);
			}
		}
		// the Player's side: typing a text, and closing the keyboard
		public void HostType(string value) { text = value; }
		public void HostSubmit() { m_OnEndEdit.Invoke(m_Text); }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
		public TextAnchor childAlignment;
	}

	/// <summary>
	/// The group holds settings only and never places its children. Unity's group sizes and
	/// positions the child RectTransforms.
	/// </summary>
	public class GridLayoutGroup : LayoutGroup
	{
		public enum Corner { UpperLeft }
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { FixedColumnCount = 1, FixedRowCount }
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
		public Corner startCorner;
		public Axis startAxis;
		public Constraint constraint;
		public int constraintCount = 2;
	}
}
