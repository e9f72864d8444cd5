/*
 * On Awake, builds a rectangle covering the whole play display from Util's reported size. It turns
 * that rectangle into normalized anchors and sets them on every target panel. Subclasses override
 * UppdateTargetPanels to adjust those anchors, and m_last_safe_area keeps the last rectangle
 * applied.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// CanvasもScaleModeをScaleWithScreenSizeにして3:4にしている場合に背景もずれてしまうと思います。
/// 普通にセーフエリアを取得して、パネルのAnchorsの値を変えるだけで問題ないと思います。
/// </summary>
public class SetCanvasBounds : MonoBehaviour
{
    [SerializeField]
    protected RectTransform[] m_TargetPanels = null;

    protected Rect m_last_safe_area = new Rect(0, 0, 0, 0);

    void Awake()
    {
        ApplySafeArea(GetSafeArea());
    }

    /// <summary>
    /// 今回ディスプレイサイズは縦横モード切替でアプリが再起動することを前提とするので、縦横ごとの最大サイズの取得だけでいいです。（端末のAPIを使っています。）
    /// </summary>
    protected Rect GetSafeArea()
    {
        float _x = 0;
        float _y = 0;
        float _width = Util.GetPlayDisplaySizeW();
        float _height = Util.GetPlayDisplaySizeH();

        // The origin is at 0,0 and the size is the full display, so the base class sets anchors to
        // (0,0)–(1,1).
        return new Rect(_x, _y, _width, _height);
    }

    protected void ApplySafeArea(Rect _area)
    {
        float _width = Util.GetPlayDisplaySizeW();
        float _height = Util.GetPlayDisplaySizeH();

        UppdateTargetPanels(_area, _width, _height);

        m_last_safe_area = _area;
    }

    protected virtual void UppdateTargetPanels(Rect _area, float _w, float _h)
    {
        // Does nothing when no panels are assigned.
        if (m_TargetPanels == null || m_TargetPanels.Length <= 0)
        {
            return;
        }

        Vector2 minPosition = _area.position;
        Vector2 maxPosition = _area.position + _area.size;

        // Dividing by the display size turns pixels into 0–1 anchor space. For example, x 0 and
        // width 1080 on a display 1080 wide give a minimum of 0 and a maximum of 1.
        minPosition.x /= _w;
        minPosition.y /= _h;
        maxPosition.x /= _w;
        maxPosition.y /= _h;

        int max = m_TargetPanels.Length;
        for (int i = 0; i < max; ++i)
        {
            m_TargetPanels[i].anchorMin = minPosition;
            m_TargetPanels[i].anchorMax = maxPosition;
        }
    }
}
