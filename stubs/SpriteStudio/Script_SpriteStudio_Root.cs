// Stand-in for SpriteStudio's Script_SpriteStudio_Root (the root script of a SpriteStudio animation object; the player for Unity is an
// outside asset). Nothing is drawn. An animation plays for its length in frames (CountFrame[animation], COUNT_FRAME_DEFAULT when not set),
// FramePerSecond frames a second times the speed rate; on the way it calls FunctionUserData at the user data keys of ListKeyUserData,
// and after TimesPlay plays (0: endless) it calls FunctionPlayEnd: the object is destroyed when that returns false, kept (stopped) when
// it returns true or is not set. A prefab view sets them as: Script_SpriteStudio_Root(CountFrame=[30, 45], ListKeyUserData=[(0, 10, "", ("1", true, 2))])
using UnityEngine;

public class Script_SpriteStudio_Root : MonoBehaviour
{
	public const int COUNT_FRAME_DEFAULT = 30;

	public int[] CountFrame = null;
	public int FramePerSecond = 60;
	public Library_SpriteStudio.Data.KeyUserData[] ListKeyUserData = null;

	public int ListIndex;
	public bool FlagHideForce;
	public bool FlagAnimationStopInitial;
	public int IndexAnimation;
	public bool FlagPingpong;
	public float RateSpeedInitial = 1.0f;
	public int TimesPlay = 1;
	public bool StatusIsRequestPlayEnd;

	public Library_SpriteStudio.FunctionCallBackPlayEnd FunctionPlayEnd;
	public Library_SpriteStudio.FunctionCallBackUserData FunctionUserData;

	private bool StatusIsPlaying;
	private bool StatusIsPlayEnd;
	private float RateSpeed;
	private float FramePlay;		// 再生位置（往復再生では戻りも含む）
	private int FrameDecoded = -1;	// 処理済みのフレーム
	private int CountTimesPlayed;

	private void Start()
	{
		if (!FlagAnimationStopInitial && !StatusIsPlaying)
		{
			AnimationPlay();
		}
	}

	/// <summary>
	/// 再生する。-1（速度は 0）の引数は今の設定のまま（位置も今の位置から）
	/// </summary>
	public void AnimationPlay(int _indexAnimation = -1, int _timesPlay = -1, int _frameInitial = -1, float _rateSpeed = 0.0f)
	{
		if (_indexAnimation >= 0)
		{
			IndexAnimation = _indexAnimation;
			FramePlay = 0.0f;
			FrameDecoded = -1;
			CountTimesPlayed = 0;
		}
		if (_timesPlay >= 0)
		{
			TimesPlay = _timesPlay;
		}
		if (_frameInitial >= 0)
		{
			FramePlay = _frameInitial;
			FrameDecoded = _frameInitial - 1;
		}
		RateSpeed = (_rateSpeed > 0.0f) ? _rateSpeed : RateSpeedInitial;
		StatusIsPlaying = true;
	}

	public void AnimationStop()
	{
		StatusIsPlaying = false;
	}

	private int GetCountFrame()
	{
		if (CountFrame != null && IndexAnimation < CountFrame.Length && CountFrame[IndexAnimation] > 0)
		{
			return CountFrame[IndexAnimation];
		}
		return COUNT_FRAME_DEFAULT;
	}

	private void Update()
	{
		if (StatusIsPlayEnd)
		{
			return;
		}
		if (StatusIsRequestPlayEnd)
		{
			PlayEnd();
			return;
		}
		if (!StatusIsPlaying)
		{
			return;
		}

		int m_count = GetCountFrame();
		int m_length = FlagPingpong ? m_count * 2 : m_count;
		FramePlay += RateSpeed * FramePerSecond * Time.deltaTime;
		while (FrameDecoded < (int)FramePlay)
		{
			FrameDecoded++;
			if (FrameDecoded >= m_length)
			{
				// 1 回の再生が終わった
				CountTimesPlayed++;
				if (TimesPlay > 0 && CountTimesPlayed >= TimesPlay)
				{
					PlayEnd();
					return;
				}
				FramePlay -= m_length;
				FrameDecoded -= m_length;
			}

			bool m_isWayBack = FrameDecoded >= m_count;
			int m_frame = m_isWayBack ? (m_length - 1 - FrameDecoded) : FrameDecoded;
			DecodeUserData(m_frame, m_isWayBack);
			if (!StatusIsPlaying || StatusIsPlayEnd)
			{
				return;
			}
		}
	}

	private void DecodeUserData(int _frame, bool _isWayBack)
	{
		if (FunctionUserData == null || ListKeyUserData == null)
		{
			return;
		}
		for (int i = 0; i < ListKeyUserData.Length; i++)
		{
			Library_SpriteStudio.Data.KeyUserData m_key = ListKeyUserData[i];
			if (m_key.IndexAnimation == IndexAnimation && m_key.Frame == _frame)
			{
				FunctionUserData(this, m_key.PartsName, 0, IndexAnimation, _frame, m_key.Frame, m_key.Data, _isWayBack);
			}
		}
	}

	private void PlayEnd()
	{
		StatusIsPlaying = false;
		StatusIsRequestPlayEnd = false;
		bool m_isKeep = true;
		if (FunctionPlayEnd != null)
		{
			m_isKeep = FunctionPlayEnd(this, gameObject);
		}
		if (!m_isKeep)
		{
			StatusIsPlayEnd = true;
			Destroy(gameObject);
		}
	}
}
