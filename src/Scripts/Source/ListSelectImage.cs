/*
 * Positions a highlight image over the selected list entry. SetData stores the entry's id and its
 * position plus margins. Each frame, LateUpdate adds the content's current anchored position, so
 * the highlight follows the content as it scrolls.
 */
using UnityEngine;

public class ListSelectImage : MonoBehaviour {
	[SerializeField][Tooltip("自身のRect")]
	private RectTransform selfRect;
	public RectTransform SelfRect{
		get{ return selfRect; }
	}
	[SerializeField][Tooltip("ContentのRect")]
	private RectTransform contentRect;
	public RectTransform ContentRect{
		get{ return contentRect; }
	}
	[SerializeField][Tooltip("X補正値")]
	private float marginX;
	public float MarginX{
		get{ return marginX; }
		set{ marginX = value; }
	}
	[SerializeField][Tooltip("Y補正値")]
	private float marginY;
	public float MarginY{
		get{ return marginY; }
		set{ marginY = value; }
	}

	Vector2 selectPos = Vector2.zero;
	public Vector2 SelectPos{
		get{ return selectPos; }
		set{ 
			// The setter adds the margins, so Init's zero actually stores (MarginX, MarginY).
			selectPos = value;
			selectPos.x += MarginX;
			selectPos.y += MarginY;
		}
	}

	// build時用
	void Awake()
	{
		Init();
	}

	void LateUpdate()
	{
		// A SelectID of -1, set by Init, means nothing is selected, and the highlight is left
		// where it is.
		if(SelectID != -1) {
			Vector2 data = SelectPos;
			data += ContentRect.anchoredPosition;
			SelfRect.anchoredPosition = data;
		}
	}

	public int SelectID { get; set; }

	public void Init()
	{
		SelectID = -1;
		SelectPos = Vector2.zero;
	}

	public void SetData(int _id, Vector2 _pos)
	{
		SelectID = _id;
		SelectPos = _pos;
	}
}
