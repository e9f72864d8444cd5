/*
 * On Awake, and only when Util.CheckUseSafeArea returns true, moves this RectTransform. It first
 * replaces anchoredPosition with m_SetPosition if that is enabled, then offsets it by
 * m_AddPosition if that is enabled, so with both the result is set plus add.
 */
using UnityEngine;

public class SafeAreaCorrect : MonoBehaviour
{
    [SerializeField]
    private bool m_UseSetPosition = false;
    [SerializeField]
    private bool m_UseAddPosition = false;

    [SerializeField]
    private Vector2 m_SetPosition = Vector2.zero;
    [SerializeField]
    private Vector2 m_AddPosition = Vector2.zero;

    void Awake()
    {
        if (!Util.CheckUseSafeArea())
        {
            return;
        }

        // The cast requires the object to have a RectTransform.
        RectTransform rt = (RectTransform)gameObject.transform;
        
        if (m_UseSetPosition)
        {
            rt.anchoredPosition = m_SetPosition;
        }

        if (m_UseAddPosition)
        {
            rt.anchoredPosition += m_AddPosition;
        }
    }
}
