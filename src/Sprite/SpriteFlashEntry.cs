/*
 * Adds each Image in the inspector list to the shared ButtonFlashManager under one flash kind cast
 * to int, and removes them on destroy. The IsEntryed flag ties both paths, so the images are added
 * at most once per removal.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteFlashEntry : MonoBehaviour
{
	[SerializeField]
	private	eFlashKind		FlashKind;					//! フラッシュ種類
	[SerializeField]
	private	Image[]			EntryImageList;				//! フラッシュ対象イメージ
	[SerializeField]
	private bool			IsActiveEntry = false;		//! 起動データか非起動データかの登録を行うか

	[SerializeField]
    private bool 			IsEntryFlash = true;		//! 静的に対象のフラッシュ表示処理登録を行うか
    private	bool			IsEntryed = false;			//! フラッシュ登録フラグ

	void Start ()
	{
		EntryFlash();
	}

    void OnDestroy()
    {
        RemoveFlash();
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start, so with IsActiveEntry the images are added here and
        // the call in Start stops at the duplicate guard.
        if (IsActiveEntry) EntryFlash();
    }

    void OnDisable()
    {
        if (IsActiveEntry) RemoveFlash();
    }

	private void EntryFlash()
	{
		// 二重登録防止
		if (IsEntryed == true) return;

		if(IsEntryFlash == false) return;


		if(EntryImageList == null) return;

		int entryNum = EntryImageList.Length;

		if(entryNum == 0) return;

		// Set only after the null and empty checks pass, so RemoveFlash never reads a null list.
		IsEntryed = true;

		ButtonFlashManager flashManager = SingletonMonoBehaviour<ButtonFlashManager>.Instance;


		for(int ii = 0; ii < entryNum; ii++)
		{
			flashManager.AddImage(EntryImageList[ii], ((int)FlashKind));
		}
	}

	private void RemoveFlash()
	{
		// Makes OnDestroy after OnDisable do nothing.
		if (IsEntryed == false) return;

		IsEntryed = false;

		int entryNum = EntryImageList.Length;

		ButtonFlashManager flashManager = SingletonMonoBehaviour<ButtonFlashManager>.Instance;

		for (int ii = 0; ii < entryNum; ii++)
		{
			flashManager.RemoveImage(EntryImageList[ii]);
		}
	}
}
