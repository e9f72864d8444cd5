/*
 * Pulses the colors of UI Images: each FlashProcClass entry in FlashCtrl swings its color back and
 * forth between MinColor and MaxColor, taking FlashTime seconds per leg. Images are registered
 * with a kind index that picks the FlashCtrl entry driving them. ImageList and FlashKindList are
 * parallel lists kept in step. Start seeds each entry, then each Update advances every entry and
 * copies the current colors onto the images.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Flash proc class.
/// </summary>
[System.Serializable]
public class FlashProcClass
{
	[NonSerialized]
	public float NowTime;
	[NonSerialized]
	public float ChangeColorR;
	[NonSerialized]
	public float ChangeColorG;
	[NonSerialized]
	public float ChangeColorB;
	[NonSerialized]
	public float ChangeColorA;

	[SerializeField]
	public Color MaxColor = new Color( 0.5f, 0.5f, 0.5f );
	[SerializeField]
	public Color MinColor = new Color( 0.5f, 0.5f, 0.5f );
	[SerializeField]
	public Color DefaultColor = new Color( 0.5f, 0.5f, 0.5f );
	/// <summary>
	/// Seconds per leg. With 0.5, a fade from Min to Max takes half a second.
	/// </summary>
	[SerializeField]
	public float FlashTime = 0.5f;

	[NonSerialized]
	public Color NowColor = new Color( 0.5f, 0.5f, 0.5f );
	/// <summary>
	/// 1 while fading from Min up to Max, -1 while fading back down.
	/// </summary>
	[NonSerialized]
	public int FlashSign = 1;

	/// <summary>
	/// Sets the color of the change.
	/// </summary>
	public void
	SetChangeColor()
	{
		// Per-channel span used as the slope of the fades in UpdateFlash. It must be recomputed if
		// MaxColor or MinColor change after Start.
		ChangeColorR = MaxColor.r - MinColor.r;
		ChangeColorG = MaxColor.g - MinColor.g;
		ChangeColorB = MaxColor.b - MinColor.b;
		ChangeColorA = MaxColor.a - MinColor.a;
	}
}

/// <summary>
/// Sprite flash manager.
/// </summary>
public class SpriteFlashManager<T> : SingletonMonoBehaviour<T> where T : SingletonMonoBehaviour<T>
{
	[SerializeField]
	public FlashProcClass[]	FlashCtrl;

	protected List<Image> ImageList = new List<Image>();
	/// <summary>
	/// Holds the FlashCtrl index for the image at the same position in ImageList, so every value
	/// must be a valid index into FlashCtrl.
	/// </summary>
	protected List<int> FlashKindList = new List<int>();

	private void
	Awake(
		)
	{
		// アタッチされているか確認して、残ってたら実行
		CheckInstance();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected virtual void
	Start(
		)
	{
		int CtrlNum = FlashCtrl.Length;

		for( int i = 0; i < CtrlNum; i++ )
		{
			// 初期値セット
			FlashCtrl[i].NowColor = FlashCtrl[i].DefaultColor;
			// NowColor starts as DefaultColor only until the first UpdateFlash, which rewrites it
			// from MinColor because FlashSign starts at 1.
			FlashCtrl[i].NowTime = 0;
			FlashCtrl[i].SetChangeColor();

		}
	}

	/// <summary>
	/// Adds the image.
	/// </summary>
	/// <param name="image">Image.</param>
	/// <param name="kind">Kind.</param>
	public
	void
	AddImage(
		Image _image,
		int _kind
		)
	{
		ImageList.Add( _image );
		FlashKindList.Add( _kind );
	}

	/// <summary>
	/// Removes the image.
	/// </summary>
	/// <param name="image">Image.</param>
	public
	void
	RemoveImage(
		Image _image
		)
	{
		// An unregistered image gives -1, and RemoveAt then throws. With duplicates, only the
		// first match is removed, from both lists.
		int l_iRemoveIdx = ImageList.IndexOf( _image );
		ImageList.RemoveAt( l_iRemoveIdx );
		FlashKindList.RemoveAt( l_iRemoveIdx );
	}

	/// <summary>
	/// Lists the clear.
	/// </summary>
	public
	virtual
	void
	ListClear(
		)
	{
		ImageList.Clear();
		FlashKindList.Clear();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	protected
	virtual
	void
	Update(
		)
	{
		// Timers pause while no images are registered, so the flash resumes where it stopped.
		if( ImageList.Count == 0 )
		{
			return;
		}

		UpdateFlash();

		SetImageColor();
	}

	/// <summary>
	/// Sets the color of the image.
	/// </summary>
	protected
	void
	SetImageColor(
		)
	{
		for( int imageNum = ImageList.Count, n = 0; n < imageNum; n++ )
		{
			// Images that share a kind get the same color each frame.
			ImageList[ n ].color = FlashCtrl[FlashKindList[ n ]].NowColor;
		}
	}

	/// <summary>
	/// Sets the color of the image.
	/// </summary>
	public
	void
	SetImageColor(
		Image _image
		)
	{
		int getIndex = ImageList.IndexOf( _image );
		ImageList[ getIndex ].color = FlashCtrl[FlashKindList[ getIndex ]].NowColor;
	}

	/// <summary>
	/// Updates the flash.
	/// </summary>
	protected
	void
	UpdateFlash(
		)
	{
		int CtrlNum = FlashCtrl.Length;
		float time;

		for( int i = 0; i < CtrlNum; i++ )
		{
			// With FlashTime 0.5 and deltaTime 0.1, NowTime grows by 0.2 per frame. At 0.6, red is
			// Min.r + ChangeColorR*0.6.
			FlashCtrl[i].NowTime += Time.deltaTime / FlashCtrl[i].FlashTime;
			time = FlashCtrl[i].NowTime;

			if( FlashCtrl[i].FlashSign == 1 )
			{
				if( time < 1f )
				{
					FlashCtrl[i].NowColor.r = FlashCtrl[i].MinColor.r + FlashCtrl[i].ChangeColorR * time;
					FlashCtrl[i].NowColor.g = FlashCtrl[i].MinColor.g + FlashCtrl[i].ChangeColorG * time;
					FlashCtrl[i].NowColor.b = FlashCtrl[i].MinColor.b + FlashCtrl[i].ChangeColorB * time;
					FlashCtrl[i].NowColor.a = FlashCtrl[i].MinColor.a + FlashCtrl[i].ChangeColorA * time;

				} else{
					// Reaching 1 snaps to the end color, reverses direction and restarts at 0,
					// dropping any overshoot.
					FlashCtrl[i].NowColor = FlashCtrl[i].MaxColor;
					FlashCtrl[i].FlashSign = -1;
					FlashCtrl[i].NowTime = 0;

				}

			} else
			{
				if( time < 1f )
				{
					FlashCtrl[i].NowColor.r = FlashCtrl[i].MaxColor.r - FlashCtrl[i].ChangeColorR * time;
					FlashCtrl[i].NowColor.g = FlashCtrl[i].MaxColor.g - FlashCtrl[i].ChangeColorG * time;
					FlashCtrl[i].NowColor.b = FlashCtrl[i].MaxColor.b - FlashCtrl[i].ChangeColorB * time;
					FlashCtrl[i].NowColor.a = FlashCtrl[i].MaxColor.a - FlashCtrl[i].ChangeColorA * time;

				} else{
					FlashCtrl[i].NowColor = FlashCtrl[i].MinColor;
					FlashCtrl[i].FlashSign = 1;
					FlashCtrl[i].NowTime = 0;

				}

			}

		}

	}

}
