// Stand-in of the engine (UnityEngine.UI): the UI components as value holders. Nothing is drawn and no
// layout pass runs; text sizes and layout-group minimum sizes are worked out from the values set.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
		public Material material { get; set; }
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
		public virtual Texture mainTexture { get { return null; } }
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		string m_text = "";

		public string text { get { return m_text; } set { m_text = value ?? ""; } }
		public int fontSize { get; set; } = 14;
		public Font font { get; set; }
		public bool supportRichText { get; set; } = true;

		// A plain estimate: a wide (CJK) character is as wide as the font size, others 0.55 of it.
		float LineWidth(string line)
		{
			float w = 0f;
			foreach (char ch in line) { w += ch >= 0x2E80 ? fontSize : fontSize * 0.55f; }
			return w;
		}

		public float preferredWidth
		{
			get
			{
				float widest = 0f;
				foreach (string line in PlainText.Split('\n')) { widest = Math.Max(widest, LineWidth(line)); }
				return widest;
			}
		}

		// The lines of the text (wrapped at the rectangle's width when it has one) times the line height.
		public float preferredHeight
		{
			get
			{
				float width = rectTransform.rect.width;
				int lines = 0;
				foreach (string line in PlainText.Split('\n')) { lines += width > 0f ? Math.Max(1, (int)Math.Ceiling(LineWidth(line) / width)) : 1; }
				return lines * fontSize * 1.15f;
			}
		}

		string PlainText
		{
			get { return supportRichText ? System.Text.RegularExpressions.Regex.Replace(m_text, "<[^>]+>", "") : m_text; }
		}
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
		public override Texture mainTexture { get { return sprite != null ? sprite.texture : null; } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture { get; set; }
		public override Texture mainTexture { get { return texture; } }
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	// A click (OnPointerClick, or onClick.Invoke()) calls the listeners while interactable.
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent
		{
		}

		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (interactable && isActiveAndEnabled) { m_OnClick.Invoke(); }
		}

		bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	// Setting isOn to a new value calls onValueChanged; in a group, turning one on turns the others off.
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ToggleEvent : UnityEvent<bool>
		{
		}

		public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup m_Group;
		bool m_IsOn;

		public ToggleGroup group
		{
			get { return m_Group; }
			set
			{
				m_Group = value;
				if (m_IsOn && value != null) { value.TurnOthersOff(this); }
			}
		}

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) { return; }
				m_IsOn = value;
				if (value && m_Group != null) { m_Group.TurnOthersOff(this); }
				onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (interactable) { isOn = !isOn; }
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal void TurnOthersOff(Toggle on)
		{
			foreach (Object o in EngineHost.LiveObjectsOfType(typeof(Toggle)))
			{
				Toggle t = (Toggle)o;
				if (t != on && t.group == this) { t.isOn = false; }
			}
		}
	}

	public class InputField : Selectable
	{
		public delegate char OnValidateInput(string text, int charIndex, char addedChar);

		string m_Text = "";

		// What is typed; its text component (wired in the prefab) shows it.
		public string text
		{
			get { return m_Text; }
			set
			{
				m_Text = value ?? "";
				if (textComponent != null) { textComponent.text = m_Text; }
			}
		}
		public Text textComponent { get; set; }
		public TouchScreenKeyboardType keyboardType { get; set; }
		public OnValidateInput onValidateInput { get; set; }

		public void MoveTextStart(bool shift) { }
	}

	public class Scrollbar : Selectable
	{
		float m_Value;

		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	// A drag moves the content with the finger; setting a normalized position moves the content over
	// the part of it that does not fit in this rectangle, and the vertical one reads where it is.
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		float m_vertical = 1f;
		float m_horizontal;

		RectTransform m_content;

		/// <summary>
		/// The scrolled content, wired in the prefab; a blank placeholder scroll view has a blank
		/// placeholder child for it.
		/// </summary>
		public RectTransform content
		{
			get
			{
				if (m_content == null && m_gameObject != null && m_gameObject.m_placeholder) { m_content = transform.Find("Content") as RectTransform; }
				return m_content;
			}
			set { m_content = value; }
		}

		public bool vertical { get; set; } = true;
		public bool horizontal { get; set; } = true;
		public Vector2 velocity { get; set; }
		public Scrollbar verticalScrollbar { get; set; }

		// 1 with the content's top shown, 0 with its bottom (as far as the content has moved).
		public float verticalNormalizedPosition
		{
			get { float hidden = HiddenHeight; return hidden > 0f ? 1f - content.anchoredPosition.y / hidden : m_vertical; }
			set
			{
				m_vertical = Mathf.Clamp01(value);
				if (verticalScrollbar != null) { verticalScrollbar.value = m_vertical; }
				if (content != null)
				{
					float hidden = HiddenHeight;
					if (hidden > 0f)
					{
						Vector2 p = content.anchoredPosition;
						content.anchoredPosition = new Vector2(p.x, (1f - m_vertical) * hidden);
					}
				}
			}
		}

		public float horizontalNormalizedPosition
		{
			get { return m_horizontal; }
			set
			{
				m_horizontal = Mathf.Clamp01(value);
				if (content != null)
				{
					float hidden = content.rect.width - ((RectTransform)transform).rect.width;
					if (hidden > 0f)
					{
						Vector2 p = content.anchoredPosition;
						content.anchoredPosition = new Vector2(-m_horizontal * hidden, p.y);
					}
				}
			}
		}

		public virtual void OnBeginDrag(PointerEventData eventData) { velocity = Vector2.zero; }

		// The content follows the finger along the scroll's axes, no further than its ends (no elastic).
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (content != null)
			{
				Vector2 p = content.anchoredPosition;
				if (horizontal) { p.x = Mathf.Clamp(p.x + eventData.delta.x, -Mathf.Max(0f, content.rect.width - ((RectTransform)transform).rect.width), 0f); }
				if (vertical) { p.y = Mathf.Clamp(p.y + eventData.delta.y, 0f, Mathf.Max(0f, HiddenHeight)); }
				content.anchoredPosition = p;
			}
		}

		// How much of the content's height the scroll's own rect does not show.
		float HiddenHeight { get { return content != null ? content.rect.height - ((RectTransform)transform).rect.height : 0f; } }

		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();

		public float minWidth { get { return Measure(true); } }
		public float minHeight { get { return Measure(false); } }

		internal abstract float Measure(bool horizontal);

		// The active children's rectangles, in order.
		internal System.Collections.Generic.List<RectTransform> Children()
		{
			var list = new System.Collections.Generic.List<RectTransform>();
			foreach (Transform child in transform)
			{
				if (child is RectTransform rect && child.gameObject.activeSelf) { list.Add(rect); }
			}
			return list;
		}
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }

		internal float Measure(bool horizontal, bool alongAxis)
		{
			var children = Children();
			float size = 0f;
			foreach (RectTransform child in children)
			{
				LayoutElement element = child.GetComponent<LayoutElement>();
				float childSize = horizontal ? child.rect.width : (element != null && element.preferredHeight >= 0f ? element.preferredHeight : child.rect.height);
				size = alongAxis ? size + childSize : Math.Max(size, childSize);
			}
			if (alongAxis && children.Count > 1) { size += spacing * (children.Count - 1); }
			return size + (horizontal ? padding.left + padding.right : padding.top + padding.bottom);
		}
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		internal override float Measure(bool horizontal) { return Measure(horizontal, horizontal); }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
		internal override float Measure(bool horizontal) { return Measure(horizontal, !horizontal); }
	}

	// Cells fill rows of constraintCount columns.
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; }
		public int constraintCount { get; set; } = 2;

		internal override float Measure(bool horizontal)
		{
			int count = Children().Count;
			int columns = Math.Max(1, Math.Min(constraintCount, Math.Max(1, count)));
			int lines = horizontal ? columns : (count + Math.Max(1, constraintCount) - 1) / Math.Max(1, constraintCount);
			float cell = horizontal ? cellSize.x : cellSize.y, gap = horizontal ? spacing.x : spacing.y;
			float size = lines * cell + Math.Max(0, lines - 1) * gap;
			return size + (horizontal ? padding.left + padding.right : padding.top + padding.bottom);
		}
	}

	public class LayoutElement : UIBehaviour
	{
		public float preferredHeight { get; set; } = -1f;
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
	}

	public class GraphicRaycaster : BaseRaycaster
	{
	}

	public class Mask : UIBehaviour
	{
	}

	public class VertexHelper
	{
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);

		public override void ModifyMesh(VertexHelper vh) { }
	}

	public class Outline : Shadow
	{
	}
}
