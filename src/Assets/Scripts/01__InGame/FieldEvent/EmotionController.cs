/*
 * Shows a small emotion mark sprite above a character or map object. InitSetting picks the local
 * anchor and the mark kind. It must run before OnEmotion, because the pop-in animation places the
 * sprite relative to the BasePosition it saves. OnEmotion makes the sprite opaque and starts a
 * coroutine that scales it from 0 to 1 while lifting it by its own scaled height. OffEmotion hides
 * the mark by alpha only.
 */
using UnityEngine;
using System.Collections;

public class EmotionController : MonoBehaviour
{
    private enum eEmotionKind
    {
        Question,
        Exclamation,
        Talk,
    }

    private enum eEmotionShowKind
    {
        Moment,
        Scale,
    }

    private SpriteRenderer ___emotionSprite;
    private SpriteRenderer EmotionSprite { get { if (___emotionSprite == null) { ___emotionSprite = gameObject.GetComponent<SpriteRenderer>(); } return ___emotionSprite; } }

    private bool IsActive = false;

    // エモーションマーク種別
    private eEmotionKind EmoKind;

    // ローカル位置[キャラクター用]
    // NPC / Obstacle 初期化時に参照
    [SerializeField]
    private Vector3 SelfPositionOnChara = new Vector3();
    // ローカル位置[マップ用]
    // NPC / Obstacle 初期化時に参照
    [SerializeField]
    private Vector3 SelfPositionOnMap = new Vector3();
    // 初期状態のローカル位置
    // OnEmotion() 表示中に PositionY が書き変わるため、初期値を保存する
    private Vector3 BasePosition = new Vector3();

    // ScaleShow のスケールアップに掛かる時間
    [SerializeField]
    private float ShowScaleTime = 0.15f;

    private void Start()
    {
        OffEmotion();
    }

    // 初期設定
    public void InitSetting(bool _isChar, int _kind)
    {
        // キャラクターに合わせた位置を調整
        if (_isChar)
        {
            transform.localPosition = SelfPositionOnChara;
        }
        else
        {
            transform.localPosition = SelfPositionOnMap;
        }
        // 基準位置の保存
        BasePosition = transform.localPosition;

        // _kind is 1-based: 1 gives Question, 2 Exclamation and 3 Talk. The resulting enum value
        // then indexes EmoIconSprite in OnEmotion.
        EmoKind = (eEmotionKind)(_kind - 1);
    }

    // エモーション表示開始
    public void OnEmotion()
    {
        // 表示中は呼ばない
        if (IsActive)
        {
            // Calls made while the mark is shown are ignored, so the scale animation never
            // restarts mid-display; only OffEmotion clears the flag.
            return;
        }

        IsActive = true;

        // スプライト設定
        EmotionSprite.sprite = OriginalTexture.Instance.EmoIconSprite[(int)EmoKind];
        // α値を上げる
        EmotionSprite.color = new Color(1f, 1f, 1f, 1f);

        // 初期スケールを0にしておく

        transform.localScale = new Vector3(0f, 0f, transform.localScale.z);
        StartCoroutine(ChangeScaleAsync(1f, ShowScaleTime));
    }
    private IEnumerator ChangeScaleAsync(float _scale, float _time)
    {
        // 現在から終了までの割合
        float m_endTime = 0;
        float m_nowScale = transform.localScale.x;
        float m_addScale = _scale - m_nowScale;
        // Progress grows by deltaTime/_time each frame. For example, with _time 0.15 and 0.05 s
        // frames it reaches 1 after three frames, and the clamp keeps any overshoot out of the
        // applied scale.
        while (m_endTime < 1.0f)
        {
            // 次のフレームでの割合
            m_endTime += Time.deltaTime / _time;

            SetScale(m_nowScale, m_addScale * Mathf.Clamp(m_endTime, 0, 1));

            yield return null;
        }
        // Sets the exact target after the loop, so accumulated frame steps never leave the mark
        // short of full size.
        SetScale(m_nowScale, m_addScale);

    }

    private void SetScale(float _base, float _add)
    {
        transform.localScale = new Vector3(_base + _add, _base + _add, 1);
        // Lifts the mark above the base by scale × sprite pixel height × 0.01. For example, a
        // 32-pixel-high sprite at scale 1 sits 0.32 above BasePosition.
        transform.localPosition = new Vector3(BasePosition.x, BasePosition.y + transform.localScale.y * ((EmotionSprite.sprite.rect.height) * 0.01f), BasePosition.z);
    }

    public void OffEmotion()
    {
        IsActive = false;

        EmotionSprite.color = new Color(1f, 1f, 1f, 0f);
    }

    public bool IsCheckActive()
    {
        return IsActive;
    }
}
