/*
 * Scrolls a single line of text leftward like a marquee when it is wider than its parent.
 * Initialize sizes the text to its preferred size and decides IsScroll. Update then waits
 * START_WAIT_TIME seconds and moves the text ScrollSpeed units per second; once the text has
 * passed fully off the left edge, it counts a pass, waits EndWaitTime and starts again at MarginX.
 * When IsContinue is set and ContinueScrollText exists, a copy trails ContinueScrollLength behind,
 * and at the end of each pass the main text jumps to the copy's place with no pause.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollText : MonoBehaviour
{
	const float START_WAIT_TIME = 3f;
	[SerializeField]
	private	RectTransform 	ParentRect;
	[SerializeField]
	private	Text			SelfText;
	[SerializeField]
	private	float 			ScrollSpeed = 1f;
	[SerializeField]
	private	float 			EndWaitTime = 1f;
	[SerializeField]
	private	int 			LimitScrollCount = -1;
	[SerializeField]
	private	float			MarginX;
	[SerializeField]
	private bool				IsContinue = true;									// イベント用途に続けてスクロールさせる
	[SerializeField]
	private	Text			ContinueScrollText;									// スクロールさせるためのサブテキスト
	[SerializeField]
	private float				ContinueScrollLength = 150f;

	// スクロール回数
	private int				ScrollCount;
	// 開始時間
	private float			StartTime;
	// 終了時間
	private float			EndTime;
	// 終了処理フラグ
	private	bool			IsEnd;
	// 現在の座標
	private float			SelfPosX;
	// テキストがRectより大きいか
	private	bool			IsScroll;
	// 連続スクリプト処理フラグ
	private bool				IsContinueProc;

    /// ------------------------------------------------------

	void Start ()
	{
		Initialize();
	}

	// 初期化処理
	private void Initialize()
	{
		ScrollCount = 0;
		StartTime = Time.time + START_WAIT_TIME;
		EndTime = 0f;
		IsEnd = false;
		SelfPosX = MarginX;
		IsContinueProc = false;

        SelfText.rectTransform.anchoredPosition = new Vector2(SelfPosX, 0f);
		SelfText.rectTransform.sizeDelta = new Vector2(SelfText.preferredWidth, SelfText.preferredHeight);

		// Example: preferred width 300 at MarginX 10 in a parent 320 wide gives 310, which fits,
		// so nothing scrolls.
		if(SelfText.rectTransform.sizeDelta.x + SelfPosX <= ParentRect.sizeDelta.x)
		{
			IsScroll = false;
		}
		else
		{
			IsScroll = true;
		}

		SetContinueText(IsScroll);
	}

	// テキスト設定
	public void SetText(string _text)
	{
		// Changing the text restarts everything, including the pass count and the starting wait.
		SelfText.text = _text;
		Initialize();
	}

	// 続けてのスクロールテキスト設定
	private void SetContinueText(bool _isActive)
	{
		IsContinueProc = false;

		if(IsContinue == false) return;

		if(ContinueScrollText == null) return;

		ContinueScrollText.gameObject.SetActive(_isActive);
		if(_isActive == true)
		{
			IsContinueProc = true;

			ContinueScrollText.text = SelfText.text;
			ContinueScrollText.rectTransform.anchoredPosition = new Vector2(SelfText.rectTransform.anchoredPosition.x + SelfText.rectTransform.sizeDelta.x + ContinueScrollLength, SelfText.rectTransform.anchoredPosition.y);
			ContinueScrollText.rectTransform.sizeDelta = SelfText.rectTransform.sizeDelta;
		}
		else
		{
			ContinueScrollText.text = string.Empty;
		}
	}

   /// ------------------------------------------------------

	void Update ()
	{
		if(IsScroll == false) return;


		if(IsEnd == true)
		{
			// In continuous mode the end wait is skipped, and scrolling resumes in the same frame
			// because StartTime becomes 0.
			if(IsContinueProc == false && EndTime > Time.time) return;

			IsEnd = false;
			SelfPosX = MarginX;
			StartTime = Time.time + START_WAIT_TIME;

			if(IsContinueProc == false)
			{
				SelfText.rectTransform.anchoredPosition = new Vector2 (SelfPosX, SelfText.rectTransform.anchoredPosition.y);
			}
			else
			{
				StartTime = 0f;
				SelfText.rectTransform.anchoredPosition = ContinueScrollText.rectTransform.anchoredPosition;
				SelfPosX = SelfText.rectTransform.anchoredPosition.x;
			}
		}

		if(StartTime <= Time.time)
		{
			SelfPosX -= ScrollSpeed * Time.deltaTime;
			SelfText.rectTransform.anchoredPosition = new Vector2 (SelfPosX, SelfText.rectTransform.anchoredPosition.y);

			if(IsContinueProc == true)
			{
				ContinueScrollText.rectTransform.anchoredPosition = new Vector2(SelfText.rectTransform.anchoredPosition.x + SelfText.rectTransform.sizeDelta.x + ContinueScrollLength, SelfText.rectTransform.anchoredPosition.y);
			}


			// A pass ends when the text's position is further left than minus its own width.
			if(SelfPosX < -SelfText.rectTransform.sizeDelta.x)
			{
				ScrollCount++;

				if(LimitScrollCount != -1 && LimitScrollCount < ScrollCount)
				{
					// Once the limit is passed, Update returns early from then on, leaving the
					// text where it stopped.
					IsScroll = false;
				}

				EndTime = Time.time + EndWaitTime;

				IsEnd = true;
			}
		}
	}
}
