/*
 * Animates a window rectangle open or closed over ChangeSpeed seconds. SetChangeData starts the
 * change and fixes the target size. Update then scales linearly, growing from zero to the target
 * when showing or shrinking from the captured size to zero when hiding. On completion it snaps to
 * the target and sets IsEnded; for a show it also plays a sound and shows the tap-wait image.
 */
using UnityEngine;

public class ShowScaleChangeUI : MonoBehaviour
{
	[SerializeField]
	private RectTransform		SelfRect;
	[SerializeField]
	private UnityEngine.UI.Text			SelfText;
	[SerializeField]
	private UnityEngine.UI.Image			TapWaitObject;
	[SerializeField]
	private float				ChangeSpeed = 0.8f;

	[SerializeField]
	private float 				MaxCorrectWidth = 100f;
	[SerializeField]
	private float 				MaxWidth = 500f;
	[SerializeField]
	private float 				MaxHeight = 150f;

	public	bool		IsSetting {get; set;}
	public	bool		IsEnded {get; set;}
	public	bool		IsInitCheckEnded {get; set;}
	public	float		TargetWidth {get; set;}
	public	float		TargetHeight {get; set;}
	private float		NowWidth {get; set;}
	private float		NowHeight {get; set;}
	/// <summary>
	/// Despite its name, this is animation progress from 0 to 1, advanced by deltaTime /
	/// ChangeSpeed each frame.
	/// </summary>
	public	float		EndTime {get; set;}
	public	bool		IsShow {get; set;}

	void Start ()
	{
		IsSetting = false;
		IsEnded = true;
	}

	void Update ()
	{
		if(IsEnded == true)
		{
			return;
		}

		if(IsSetting == false)
		{
			return;
		}

		float _scale = 1f;

		if(EndTime < 1f)
		{
			EndTime += Time.deltaTime / ChangeSpeed;
        	_scale = Mathf.Clamp(EndTime, 0f, 1f);
		}
		else
		{
			SelfRect.sizeDelta = new Vector2(TargetWidth, TargetHeight);
			IsSetting = false;
			IsEnded = true;

			// タップ待ちエフェクト
		    if(IsShow)
		    {
                SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(SingletonMonoBehaviour<SeList>.Instance.WindowScaleLimit.GetName(), 0f);
                TapWaitObject.gameObject.SetActive(true);
			}
			return;
		}

		if(IsShow)
		{
			SelfRect.sizeDelta = new Vector2(TargetWidth * _scale, TargetHeight * _scale);
		}
		else
		{
			SelfRect.sizeDelta = new Vector2(NowWidth - (NowWidth * _scale), NowHeight - (NowHeight * _scale));
		}
	}

	public void SetChangeData(bool _isShow)
	{
		IsSetting = true;
		IsEnded = false;
		IsInitCheckEnded = true;
		IsShow = _isShow;
		EndTime = 0f;

		if(IsShow)
		{
			// Example with MaxWidth 500 and MaxCorrectWidth 100: text 450 wide gives 550, and text
			// 300 wide gives 500.
			if((MaxWidth - MaxCorrectWidth) < SelfText.preferredWidth)
			{
				TargetWidth = SelfText.preferredWidth + MaxCorrectWidth;
			}
			else
			{
				TargetWidth = MaxWidth;
			}

			TargetHeight = MaxHeight;
			SelfRect.sizeDelta = new Vector2(0f, 0f);
		}
		else
		{
			TargetWidth = 0f;
			TargetHeight = 0f;
			NowWidth = SelfRect.sizeDelta.x;
			NowHeight = SelfRect.sizeDelta.y;
		}

		TapWaitObject.gameObject.SetActive(false);
	}
}
