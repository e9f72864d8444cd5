/*
 * Animates one digit image of a battle number. Create sets the digit's sprite, motion settings and
 * owning view index, and hides it. PlayMotionSet applies the motion's starting size, scale and
 * alpha. PlayMotion advances the digit one frame along the motion's curves. When normalized time
 * reaches the end, the image is hidden and PlayEnd runs once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BattleNumberRoot : MonoBehaviour
{
    /// <summary>
    /// Index of the owning view in the creator's ViewList; it is -1 until Create sets it.
    /// </summary>
    public int ListIndex { get; set; }

    private bool IsInit;
    private bool IsPlaying;
    private bool IsEnded;

    /// <summary>
    /// PlayTime is the motion length in seconds. EndTime is normalized progress, which PlayMotion
    /// clamps to 0..1 before use.
    /// </summary>
    private float PlayTime;
    private float EndTime;

    /// <summary>
    /// Anchored position captured at Create. The move curves are applied as offsets from it.
    /// </summary>
    private Vector2 BasePosition = new Vector2();
    private BattleNumberMotionCtrl MotionCtrl;

    /// <summary>
    /// Cleared after it fires, so a reused root only reports its end again if the callback is
    /// reassigned.
    /// </summary>
    public Action<BattleNumberRoot> PlayEnd = null;

    /// <summary>
    /// Lazily cached so GetComponent runs once per component.
    /// </summary>
    private RectTransform SelfRect { get {
            if (___selfRect == null)
                ___selfRect = gameObject.GetComponent<RectTransform>();
            return ___selfRect;
        } }
   private RectTransform ___selfRect;

    private Image SelfImage { get {
            if (___selfImage == null)
                ___selfImage = gameObject.GetComponent<Image>();
            return ___selfImage;
        }
    }
    private Image ___selfImage;

    private void Awake()
    {
        IsInit = false;
        IsPlaying = false;
        IsEnded = false;

        ListIndex = -1;
    }

    public void Create(BattleNumberMotionCtrl _ctrl, Sprite _sprite, int _index)
    {
        if (!IsInit)
        {
            IsInit = true;
        }
        
        //プレイ時間設定
        MotionCtrl = _ctrl;

        // The flags are reset so a reused root can play again. The base position is read from the
        // current anchoredPosition, so the caller has to place the root before calling Create.
        IsPlaying = false;
        IsEnded = false;

        ListIndex = _index;

        //基準座標の設定
        BasePosition = SelfRect.anchoredPosition;

        //イメージの設定
        SelfImage.sprite = _sprite;
        
        // Alpha 0 keeps the digit invisible during its start delay, until PlayMotionSet runs.
        SelfImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    }

    public void PlayMotionSet()
    {
        // Repeated start calls while the digit is playing are ignored, which preserves its
        // progress.
        if (IsPlaying)
        {
            return;
        }

        IsPlaying = true;
        PlayTime = MotionCtrl.PlayTime;
        EndTime = 0.0f;

        //透明の設定
        if (MotionCtrl.IsAlphaUse)
        {
            SelfImage.color = new Color(1.0f, 1.0f, 1.0f, 
                MotionCtrl.AlphaCurve.Evaluate(0.0f));
        }
        else
        {
            SelfImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }

        //サイズ設定
        SelfRect.sizeDelta = new Vector2(MotionCtrl.SizeWidth, MotionCtrl.SizeHeight);
        
        //スケール設定
        if (MotionCtrl.IsScaleUse)
        {
            SelfRect.localScale = new Vector3(
                    MotionCtrl.ScaleXCurve.Evaluate(0.0f),
                    MotionCtrl.ScaleYCurve.Evaluate(0.0f), 1.0f);
        }
        else
        {
            SelfRect.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
    }

    public void StopMotion()
    {
        IsPlaying = false;
    }

    /// <summary>
    /// Progress grows by deltaTime/PlayTime each frame. For example, with PlayTime 0.5 at 60 fps
    /// each frame adds about 0.033, so the motion ends after about 30 frames.
    /// </summary>
    public void PlayMotion()
    {
        if (!IsPlaying)
        {
            return;
        }

        // IsEnded stays true after the motion finishes until Create runs again.
        if (IsEnded)
        {
            return;
        }

        //タイムを加算
        EndTime += (Time.deltaTime / PlayTime);

        //1を超えないように修正
        float time = Mathf.Clamp(EndTime, 0.0f, 1.0f);

        //速度反映
        SelfRect.anchoredPosition =
            new Vector2(
                BasePosition.x + (MotionCtrl.MoveXDiff * MotionCtrl.MoveXCurve.Evaluate(time)),
                BasePosition.y + (MotionCtrl.MoveYDiff * MotionCtrl.MoveYCurve.Evaluate(time))
            );
        
        //透明の設定
        if (MotionCtrl.IsAlphaUse)
        {
            SelfImage.color = new Color(1.0f, 1.0f, 1.0f, 
                MotionCtrl.AlphaCurve.Evaluate(time));
        }

        //スケール設定
        if (MotionCtrl.IsScaleUse)
        {
            //サイズ設定
            SelfRect.localScale =
                new Vector3(
                    MotionCtrl.ScaleXCurve.Evaluate(time), 
                    MotionCtrl.ScaleYCurve.Evaluate(time), 1.0f);
        }

        //終わり判定
        if (time > 0.9999f)
        {
            //アニメーション終了
            IsPlaying = false;

            //終わったと表記
            IsEnded = true;
            // Hidden at the end regardless of the alpha curve's last value.
            SelfImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

            //終了処理
            if (PlayEnd != null)
            {
                // Called once and then dropped, so the view is freed exactly once per motion.
                PlayEnd(this);
                PlayEnd = null;
            }
        }
    }
}
