/*
 * Plays a sprite flip-book on an Image that stays hidden while idle. AnimationSet starts the
 * coroutine only if none is running. The coroutine shows the image and steps one frame every
 * FrameSpeed seconds of real time, so timeScale does not slow it. It hides the image again after a
 * step count worked out from the index range, LoopCount and IsPingPong.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 画像を連続で切り替えて表示させるアイコン
/// </summary>
public class SaveIconController : MonoBehaviour
{
    [Header("----- Image -----")]

    [SerializeField]
    private Sprite[]        IconSprite = null;  //表示したいアニメーションのスプライト

    [SerializeField]
    private Image           SelfImage = null;   //このスクリプトを貼り付けたオブジェクト

    [SerializeField]
    private bool            IsPingPong = false; //「Index 0 -> N -> 0 -> N...」で動くか、「Index 0 -> N -> 1 -> 2..」で動くか

    [SerializeField]
    private float           SpriteScale = 1.0f; //スプライトのスケール

    [Header("----- Animation -----")]
    [SerializeField]
    private float FrameSpeed = 0.5f;            //切り替わる感覚

    [SerializeField]
    private int   StartIndex = -1;              //アニメーションが開始するIndex  -1は「0」と同じ

    [SerializeField]
    private int   EndIndex = -1;                //アニメーションが終了するIndex  -1は「指定したスプライトが持つIndexの最大値」と同じ

    [SerializeField]
    private int   LoopCount = -1;               //アニメーションをループする回数  -1は「1回」と同じ
    private bool IsAnimationPlay { get; set; }

    void Awake()
    {
        IsAnimationPlay = false;
        // The image stays hidden until an animation is played.
        SelfImage.gameObject.SetActive(false);
    }

    public void AnimationSet()
    {
        if(IsAnimationPlay == true)
        {
            return;
        }

        StartCoroutine(AnimationPlay());
    }

    private IEnumerator AnimationPlay()
    {
        int m_s_index = (StartIndex == -1) ? 0 : StartIndex;
        int m_e_index = (EndIndex == -1) ? IconSprite.Length - 1 : EndIndex;
        int m_n_index = m_s_index;
        int m_add = 1;
        int m_loop = (LoopCount == -1) ? 1 : LoopCount;
        int m_count =0;
        // Total frame steps. With start 0, end 3 and loop 2, forward mode gives 3×2+1 = 7 steps:
        // 1,2,3,0,1,2,3. Ping-pong adds 3×2−1 = 5, giving 12 steps: 1,2,3,2,1,0,1,2,3,2,1,0.
        int m_endCount = (m_e_index - m_s_index) * m_loop + (m_loop - 1);

        if (IsPingPong)
        {
            m_endCount += (m_e_index - m_s_index) * m_loop - (m_loop - 1);
        }

        IsAnimationPlay = true;
        SelfImage.gameObject.SetActive(true);
        SpriteSet(m_n_index);

        float m_nextTime = Time.realtimeSinceStartup + FrameSpeed;

        while (true)
        {
            // Every frame, the last one included, stays on screen for FrameSpeed before the step
            // check.
            while(m_nextTime > Time.realtimeSinceStartup)
            {
                yield return null;
            }

            if(m_count >= m_endCount)
            {
                break;
            }

            m_nextTime = Time.realtimeSinceStartup + FrameSpeed;
            m_count++;

            m_n_index += m_add;

            if (IsPingPong == false)
            {
                if (m_n_index > m_e_index)
                {
                    m_n_index = m_s_index;
                }
            }
            else
            {
                if (m_add > 0)
                {
                    if (m_n_index > m_e_index)
                    {
                        m_add = -1;
                        // Bounces to the neighbouring frame so the end frame is not shown twice in
                        // a row; the start side does the same.
                        m_n_index = m_e_index + m_add;
                    }
                }
                else
                {
                    if (m_n_index < m_s_index)
                    {
                        m_add = 1;
                        m_n_index = m_s_index + m_add;
                    }
                }
            }
            
            SpriteSet(m_n_index);
        }

        IsAnimationPlay = false;
        SelfImage.gameObject.SetActive(false);
        yield break;
    }

    private void SpriteSet(int _index)
    {
        SelfImage.sprite = IconSprite[_index];
        SelfImage.SetNativeSize();
        // The native size is scaled by SpriteScale for every frame.
        SelfImage.rectTransform.sizeDelta *= (SpriteScale);
    }
}
