/*
 * On Awake, and only when Util.CheckiPhoneX returns true, adds each enabled offset to this
 * RectTransform: m_anchorPosY to anchoredPosition.y, and m_sizeDeltaW and m_sizeDeltaH to
 * sizeDelta. Each value is added to what the layout already holds.
 */
using UnityEngine;

public class iPhoneXCorrect : MonoBehaviour
{
    [SerializeField]
    private bool m_useAnchorPosY = false;
    [SerializeField]
    private float m_anchorPosY = 0f;

    [SerializeField]
    private bool m_useSizeDeltaW = false;
    [SerializeField]
    private float m_sizeDeltaW = 0f;

    [SerializeField]
    private bool m_useSizeDeltaH = false;
    [SerializeField]
    private float m_sizeDeltaH = 0f;

    void Awake()
	{
		bool isiPhoneX= Util.CheckiPhoneX ();
		// The cast requires the object to have a RectTransform.
		RectTransform rt = ( RectTransform )  gameObject.transform;
		Vector2 val;
		if (m_useAnchorPosY && isiPhoneX) {
			val = rt.anchoredPosition;
			val.y += m_anchorPosY;
			rt.anchoredPosition = val;
		}

		if (m_useSizeDeltaW && isiPhoneX) {
			val = rt.sizeDelta;
			val.x += m_sizeDeltaW;
			rt.sizeDelta = val;
		}

		if (m_useSizeDeltaH && isiPhoneX) {
			val = rt.sizeDelta;
			val.y += m_sizeDeltaH;
			rt.sizeDelta = val;
		}
	}
}
