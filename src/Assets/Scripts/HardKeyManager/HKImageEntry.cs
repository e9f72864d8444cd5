/*
 * Makes a UI Image take part in hard-key navigation. On Start it registers itself with
 * HardKeyManager under its HardKeyGroup and, when IsEntryFlash is set, adds its image to
 * ButtonFlashManager; it then hides the image until the manager calls OnImageEnter. The two
 * Is…Entry flags stop a second add or remove of the same registration, and OnDestroy undoes both
 * registrations.
 */
using UnityEngine;
using UnityEngine.UI;

public class HKImageEntry : MonoBehaviour
{
    [SerializeField]
    public Image SelfImage;

    // ボタンフラッシュに登録するか
    [SerializeField]
    private bool IsEntryFlash;

    [SerializeField]
    private eFlashKind FlashKind;

    // ハードキーグループに含まれている状態か
    private bool IsHardKeyEntry;

    // ボタンフラッシュに含まれている状態か
    private bool IsFlashEntryed;

    [SerializeField]
    public eHardKeyButtonKind HardKeyGroup = eHardKeyButtonKind.None;

    [SerializeField]
    public int HardKeyGroupIndex = -1;

    void Start()
    {
        EntryHardKeyGroup();

        if (IsEntryFlash)
        {
            EntryFlashManager();
        }

        OnImageExit();

        // Turning off raycast target keeps this highlight image from catching pointer events meant
        // for whatever lies beneath it.
        SelfImage.raycastTarget = false;
    }

    void OnDestroy()
    {
        RemoveFlashManager(true);
        RemoveHardKeyGroup();
    }

    public void EntryHardKeyGroup()
    {
        if (IsHardKeyEntry)
        {
            return;
        }

        // Negative group values are never registered, so such an entry is ignored by the manager.
        if (0 > (int)HardKeyGroup)
        {
            return;
        }

        IsHardKeyEntry = true;
        SingletonMonoBehaviour<HardKeyManager>.Instance.EntryImage(this);
    }

    public void RemoveHardKeyGroup()
    {
        if (!IsHardKeyEntry)
        {
            return;
        }

        if (0 > (int)HardKeyGroup)
        {
            return;
        }

        IsHardKeyEntry = false;

        HardKeyManager _hk = SingletonMonoBehaviour<HardKeyManager>.Instance;

        if (null == _hk)
        {
            return;
        }

        // Only the group key is passed, so removal goes by key rather than by this particular
        // entry.
        _hk.RemoveImageGroup((int)HardKeyGroup);
    }

    // ボタンフラッシュ処理開始
    public void EntryFlashManager()
    {
        if (IsFlashEntryed)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.AddImage(SelfImage, (int)FlashKind);
        IsFlashEntryed = true;
    }

    // ボタンフラッシュ削除
    public void RemoveFlashManager(bool _isDestroy)
    {
        if (!IsFlashEntryed)
        {
            return;
        }

        SingletonMonoBehaviour<ButtonFlashManager>.Instance.RemoveImage(SelfImage);
        IsFlashEntryed = false;
    }

    public void OnImageEnter()
    {
        SelfImage.enabled = true;
    }

    public void OnImageExit()
    {
        SelfImage.enabled = false;
    }
}
