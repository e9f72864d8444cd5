using UnityEngine;

/// <summary>
/// 文字の縁取り（文字の周りに円状にずらして重ねる Outline）。
/// MenuScene が装備変更の上下で縁の色を切り替える。描画は UI のメッシュ効果が行う。
/// </summary>
public class CircleOutline : MonoBehaviour
{
    public Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
}
