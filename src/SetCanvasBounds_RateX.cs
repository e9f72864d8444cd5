/*
 * Sets the same normalized anchors as the base class, then scales the left and right insets by
 * m_rateX before applying them to each target panel.
 */
using UnityEngine;

/// <summary>
/// 背景の調整専用
/// </summary>
public class SetCanvasBounds_RateX : SetCanvasBounds
{
    [SerializeField]
    private float m_rateX = 1.0f;

    protected override void UppdateTargetPanels(Rect _area, float _w, float _h)
    {
        if (m_TargetPanels == null || m_TargetPanels.Length <= 0)
        {
            return;
        }

        Vector2 minPosition = _area.position;
        Vector2 maxPosition = _area.position + _area.size;

        minPosition.x /= _w;
        minPosition.y /= _h;
        maxPosition.x /= _w;
        maxPosition.y /= _h;

        // For example, min.x 0.05 and max.x 0.95 with a rate of 0.5 become 0.025 and 0.975. A rate
        // of 0 gives the full width, and 1 leaves the insets as they are.
        minPosition.x *= m_rateX;
        maxPosition.x = 1.0f - (1.0f  - maxPosition.x) * m_rateX;

        int max = m_TargetPanels.Length;
        for (int i = 0; i < max; ++i)
        {
            m_TargetPanels[i].anchorMin = minPosition;
            m_TargetPanels[i].anchorMax = maxPosition;
        }
    }
}
