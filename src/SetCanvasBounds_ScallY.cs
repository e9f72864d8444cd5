/*
 * Sets the same normalized anchors as the base class. Each target panel's local x and y scale is
 * then reduced by the total vertical inset fraction.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// safeArea範囲指定
/// </summary>
public class SetCanvasBounds_ScallY : SetCanvasBounds
{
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

        int _max = m_TargetPanels.Length;

        for (int i = 0; i < _max; ++i)
        {
            m_TargetPanels[i].anchorMin = minPosition;
            m_TargetPanels[i].anchorMax = maxPosition;

            Vector3 _scale = m_TargetPanels[i].localScale;

            // For example, a bottom of 0.05 and a top of 0.95 give an inset of 0.1, so a scale of
            // 1 becomes 0.9. The value is subtracted from the current scale rather than assigned.
            _scale.x -= minPosition.y + (1.0f - maxPosition.y);
            _scale.y -= minPosition.y + (1.0f - maxPosition.y);

            m_TargetPanels[i].localScale = _scale;
        }
    }
}
