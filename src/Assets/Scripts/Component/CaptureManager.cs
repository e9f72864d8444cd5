/*
 * Runs an in-game screenshot feature: a slide-to-shoot button, a preview window, and a copy of the
 * image to device storage. ProcCapture is polled every frame and acts as a state machine over
 * shared flags. Holding the touch area halves audio volume, slows game speed and fades in a logo.
 * Sliding the icon far enough starts the ProcScreenShot coroutine, which hides UI, captures to a
 * file, waits for it and loads it as a sprite. ProcCapture then shows the preview and routes OK to
 * WriteStorage, SNS to sharing, and Back to a delete confirmation. Without storage permission, a
 * separate button opens a permission dialog whose answer returns through OnPermitMethod or
 * NotPermitMethod.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UserLibrary;

/// <summary>
/// コンポーネント : CaptureManager
/// XMLでの設定保持なし
/// public void Init(bool _isAwake) : 初期化処理
/// </summary>
public class CaptureManager : SingletonMonoBehaviour<CaptureManager>
{
    #region const
    private const string CLASS_PATH = "priritec.melretor.uri_lib.UriUtil";
    private const string URI_GET_FILE_PATH = "GetFileDirectionPath";
    private const string URI_CONVERT_CONTENT = "ConvertUriFileToContent";
    /// <summary>
    /// Paths of UI children under the capture canvas, resolved by the cached properties below
    /// through UIManager.GetUIChild.
    /// </summary>
    private const string AREA_PATH = "CameraArea";
    private const string ICON_PATH = "CameraArea/Icon";
    private const string SHOT_PATH = "CameraArea/Shot";
    private const string NOT_PERMIT_PATH = "CaptureNotPermit";
    private const string CHECK_PATH = "CaptureSpace";
    private const string CHECK_SS_PATH = "CaptureSpace/CaptureFrame/CaptureImage";
    private const string CHECK_SNS_BUTTTON_PATH = "CaptureSpace/Window/ButtonSpace/SNS";
    private const string CHECK_TEXT_PATH = "CaptureSpace/Window/Text";
    private const string DELETE_CHECK_PATH = "CaptureSpace/DeleteCheck";
    private const string LOGO_PATH = "CaptureLogo";
    /// <summary>
    /// Default base file name. When ProcScreenShot receives this name and the language is not JP,
    /// the localized game title with spaces removed is used instead.
    /// </summary>
    private const string SS_DEFAULT_NAME = "shishi";
    private const string PERMISSION_CHECK_PATH = "PermissionCheck";
    private const string LOG_TAG = "CAPTURE_LOG : ";
    #endregion
    #region inspector
    [Header("----- Debug -----")]
    [SerializeField] private bool IS_FLASH = true;

    [Header("----- Capture Image Rate-----")]
    [SerializeField] private int CaptureImageRate;
    /// <summary>
    /// When true, the multiplier is CaptureImageRateScreenNearSize divided by the longer screen
    /// side, rounded. For example, 2048 / 1920 ≈ 1.07 gives 1, and 2048 / 800 = 2.56 gives 3.
    /// </summary>
    [SerializeField] private bool IsCaptureImageRateScreenNear;

    [Header("----- Capture -----")]
    [SerializeField] private float CaptureSlideLength = 75.0f;
    [SerializeField] private bool IsCaptureLate = true;
    /// <summary>
    /// With IsCaptureLate set, the file wait loop in ProcScreenShot gives up after this many
    /// seconds and flags an error. With it cleared, the loop waits until the file exists, however
    /// long that takes.
    /// </summary>
    [SerializeField] private float CaptureLateTime = 2.0f;
    /// <summary>
    /// Upper bound for the logo alpha. The alpha starts at 0.01 and is multiplied by 1.2 each held
    /// frame, so it reaches 0.5 after about 22 frames (0.01 × 1.2^22 ≈ 0.55, clamped).
    /// </summary>
    [SerializeField] private float LogoAlphaMax = 0.5f;
    /// <summary>
    /// The load loop runs while the counter is at least 0, so a value of 2 allows up to three file
    /// reads before giving up.
    /// </summary>
    [SerializeField] private int TextureBogusContinue = 2;//Bogus繰り返し回数.
    [SerializeField] private float TextureBogusWaitSecond = 0.1f;
    [SerializeField] private int CaptureImageRateScreenNearSize = 2048;
    [SerializeField] private float CaptureImageFrameSize = 10f;//キャプチャサイズ確認枠の調整.

    [Header("----- Touch Area -----")]
    [SerializeField] private float TouchAreaExpandWidthMin = 91f;
    /// <summary>
    /// Width the touch area expands to while it is held.
    /// </summary>
    [SerializeField] private float TouchAreaExpandWidthMax = 182f;
    [Header("----- Icon Image -----")]
    [SerializeField] private float IconInitPosition;
    [SerializeField] private float IconEndPosition = 91f;
    /// <summary>
    /// Realtime duration of the icon and shutter animation after a successful slide. The preview
    /// window waits for this to end.
    /// </summary>
    [SerializeField] private float AfterIconMoveTime = 0.5f;

    [Header("----- Shot Image -----")]
    [SerializeField] private float ShotImageMoveTime = 0.2f;

    [Header("----- Game Speed -----")]
    [SerializeField] private float GameSpeedSlowSpeedMin = 0.5f;
    [SerializeField] private float SlowSpeedRate = 0.9f;

    [Header("----- Check -----")]
    [SerializeField] private float CheckAlphaTime = 0.3f;
    /// <summary>
    /// Full path of the captured file, used for the existence check, loading, sharing, copying and
    /// deletion.
    /// </summary>
    private string CaptureImagePath = string.Empty;
    /// <summary>
    /// Name handed to ScreenCapture: the bare file name on mobile, and the same relative path as
    /// CaptureImagePath elsewhere.
    /// </summary>
    private string CaptureImageName = string.Empty;
    /// <summary>
    /// The preview keeps its aspect ratio and fits inside this box. A 1920×1080 sprite gives scales
    /// of 0.3125 and 0.278; the smaller one wins, so the preview is about 533×300.
    /// </summary>
    [SerializeField] private Vector2 SSCheckSize = new Vector2(600, 300); //キャプチャ確認Window内の最大サイズ.
    #endregion

    #region field
    /// <summary>
    /// キャプチャ許可フラグ.
    /// </summary>
    private bool IsCapturePermit;

    /// <summary>
    /// キャプチャフラグ.
    /// </summary>
    private bool IsCapture;

    /// <summary>
    /// キャプチャ処理フラグ.
    /// </summary>
    private bool IsCaptureWait;

    /// <summary>
    /// キャプチャエラーフラグ.
    /// </summary>
    private bool IsCaptureError;

    /// <summary>
    /// キャプチャ確認フラグ.
    /// </summary>
    private bool IsCaptureCheck;

    /// <summary>
    /// 保存終了フラグ.
    /// </summary>
    private bool IsCaptureSave;

    /// <summary>
    /// BGM音量の保存.
    /// </summary>
    private float BgmVolPrev;

    /// <summary>
    /// SE音量の保存.
    /// </summary>
    private float SeVolPrev;

    /// <summary>
    /// キャプチャ画像.
    /// </summary>
    private Sprite CaptureSprite;

    /// <summary>
    /// パーミッション許可ダイアログ表示時の挙動フラグ.
    /// </summary>
    private bool IsCapturePermitDialog;

    /// <summary>
    /// 削除に使用.
    /// </summary>
    private bool IsUIHide;
    /// <summary>
    /// Visibility of the pad canvas and the field's FrontCheckButton before CaptureUIHideOn hid
    /// them. CaptureUIHideOff re-shows only what was visible.
    /// </summary>
    private bool IsPadPrevActive;
    private bool IsFrontButtonPrevActive;

    #region TouchArea
    private ButtonAnimation __touchArea;
    /// <summary>
    /// Each cached property looks up its UI child on first use. A cache that compares equal to
    /// null, including a destroyed Unity object, triggers a new lookup.
    /// </summary>
    private ButtonAnimation TouchArea
    {
        get
        {
            if (__touchArea == null)
            {
                __touchArea = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<ButtonAnimation>(UserUI.eUIKind.Canvas_Capture, AREA_PATH);
            }

            return __touchArea;
        }
    }
    private RectTransform __touchRect;
    /// <summary>
    /// Same object as TouchArea, reached through its RectTransform so only the width can be
    /// changed.
    /// </summary>
    private RectTransform TouchRect
    {
        get
        {
            if (__touchRect == null)
            {
                __touchRect = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Capture, AREA_PATH);
            }

            return __touchRect;
        }
    }
    private RectTransform __notPermit;
    /// <summary>
    /// Button shown in place of the touch area while storage permission is missing; pressing it
    /// goes into the permission branch of ProcCapture.
    /// </summary>
    private RectTransform NotPermit
    {
        get
        {
            if (__notPermit == null)
            {
                __notPermit = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Capture, NOT_PERMIT_PATH);
            }

            return __notPermit;
        }
    }

    /// <summary>
    /// タッチ開始位置.
    /// </summary>
    private Vector2 TouchInitPos = Vector2.zero;

    /// <summary>
    /// タッチ現在位置.
    /// </summary>
    private Vector2 TouchEndPos = Vector2.zero;

    /// <summary>
    /// タッチのフラグ.
    /// </summary>
    private bool IsTouchOn;

    /// <summary>
    /// タッチして離した後移動中か.
    /// </summary>
    private bool IsAfterIconMove;

    /// <summary>
    /// タッチして離した後の移動完了時間.
    /// </summary>
    private float IsAfterIconMoveEndTime;
    #endregion //TouchArea

    private RectTransform __iconRect;
    private RectTransform IconRect
    {
        get
        {
            if (__iconRect == null)
            {
                __iconRect = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Capture, ICON_PATH);
            }

            return __iconRect;
        }
    }

    private Image __shotImage;
    /// <summary>
    /// Shutter image whose width is animated. Its sprite's native width serves as the full size.
    /// </summary>
    private Image ShotImage
    {
        get
        {
            if (__shotImage == null)
            {
                __shotImage = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Capture, SHOT_PATH);
            }

            return __shotImage;
        }
    }

    /// <summary>
    /// ShotImageが変化中かどうかのフラグ.
    /// </summary>
    private bool IsShotImageMove;

    /// <summary>
    /// ShotImageの移動完了時間.
    /// </summary>
    private float ShotImageMoveEndTime;

    /// <summary>
    /// 割合がどんどん減るためのフラグ.
    /// </summary>
    private bool IsSlowStart;

    #region CaptureSpace
    private CanvasGroup __checkCanvas;
    /// <summary>
    /// Has a setter so Init can drop the cached reference after hiding the window, forcing a fresh
    /// lookup on next use.
    /// </summary>
    private CanvasGroup CheckCanvas
    {
        get
        {
            if (__checkCanvas == null)
            {
                __checkCanvas = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Capture, CHECK_PATH);
            }

            return __checkCanvas;
        }
        set
        {
            __checkCanvas = value;
        }
    }
    /// <summary>
    /// Absolute realtime at which the preview fade-in completes.
    /// </summary>
    private float CheckAlphaEndTime;

    private RectTransform __deleteCheck;
    /// <summary>
    /// Confirmation panel inside the preview window, shown before the temporary image is deleted.
    /// </summary>
    private RectTransform DeleteCheck
    {
        get
        {
            if (__deleteCheck == null)
            {
                __deleteCheck = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<RectTransform>(UserUI.eUIKind.Canvas_Capture, DELETE_CHECK_PATH);
            }

            return __deleteCheck;
        }
    }
    #endregion //CaptureSpace

    private CanvasGroup __areaGroup;
    /// <summary>
    /// CanvasGroup on the camera area. CaptureUIHideOn sets its alpha to 0 so the control is left
    /// out of the screenshot.
    /// </summary>
    private CanvasGroup AreaGroup
    {
        get
        {
            if (__areaGroup == null)
            {
                __areaGroup = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<CanvasGroup>(UserUI.eUIKind.Canvas_Capture, AREA_PATH);
            }

            return __areaGroup;
        }
    }

    private Image __captureLogo;
    /// <summary>
    /// Overlay logo that fades in while holding. It is hidden only after the file exists, so it
    /// stays active through the capture frame.
    /// </summary>
    private Image CaptureLogo
    {
        get
        {
            if (__captureLogo == null)
            {
                __captureLogo = SingletonMonoBehaviour<UIManager>.Instance.GetUIChild<Image>(UserUI.eUIKind.Canvas_Capture, LOGO_PATH);
            }

            return __captureLogo;
        }
    }

    /// <summary>
    /// 非表示チェック用フィールド.
    /// </summary>
    private bool IsCheckPrevArea;
    /// <summary>
    /// Visibility snapshot taken when the permission dialog opens and restored when it closes.
    /// </summary>
    private bool IsCheckPrevSpace;
    private bool IsCheckPrevLogo;
    private bool IsCheckNotPermit;
    #endregion

    #region Component
    #endregion

    #region MonoBehaviour
    void Awake()
    {
        // The singleton check runs first. Init(true) then resets only fields, because its UI work
        // is skipped in the awake path.
        CheckInstance();

        CheckPermit(true);
        Init(true);
    }
    #endregion

    #region external call publicメソッド

    /// <summary>
    /// On enable, the capture canvas is shown before Init(false) touches its children. On disable,
    /// Init runs while the canvas is still visible and the canvas is hidden afterwards.
    /// </summary>
    public void SetActive(bool _active)
    {
        if (_active == true)
        {
            //オンのときはUIの表示も行う.
            SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Capture, true);
            CheckPermit(false);
            Init(false);
        }
        else
        {
            //初期化処理.
            Init(false);
            //オフのときはUIの表示も行う.
            SingletonMonoBehaviour<UIManager>.Instance.SetUIActive(UserUI.eUIKind.Canvas_Capture, false);
        }
    }

    /// <summary>
    /// 初期化処理.
    /// 設定のロード処理は行わない (一連のロード処理部分で呼ばれるため).
    /// </summary>
    public void Init(bool _isAwake)
    {
        // Resets every capture, touch and animation flag. An unfinished shot, preview or dialog is
        // abandoned, but coroutines already running are not stopped.
        IsCapture = false;
        IsCaptureWait = false;
        IsCaptureError = false;
        IsCaptureCheck = false;
        CaptureSprite = null;
        CaptureImagePath = string.Empty;
        IsCaptureSave = false;
        IsUIHide = false;
        IsPadPrevActive = false;
        IsFrontButtonPrevActive = false;
        IsCapturePermitDialog = false;

        TouchInitPos = Vector2.zero;
        TouchEndPos = Vector2.zero;
        IsTouchOn = false;
        IsAfterIconMove = false;
        IsAfterIconMoveEndTime = 0;
        IsShotImageMove = false;
        ShotImageMoveEndTime = 0;
        IsSlowStart = false;
        CheckAlphaEndTime = 0;

        // During Awake, only the fields are reset and the UI is left alone.
        if (_isAwake == true)
        {
            return;
        }

        // Returns the touch area and shutter to their resting width.
        ChangeTouchAreaSize(TouchAreaExpandWidthMin);
        ChangeShotImageSize(TouchAreaExpandWidthMin);

        // Hides the preview window, then clears the cached reference so the next access resolves
        // it again.
        CheckCanvas.gameObject.SetActive(false);
        CheckCanvas = null;
        CaptureLogo.gameObject.SetActive(false);

        // Shows either the touch area or the not-permitted button, depending on the current
        // permission flag.
        ChangeCaptureIcon(IsCapturePermit);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true)
        {
            // If the app is paused mid-hold, the slide is cancelled and the volumes halved at
            // touch start are restored. CaptureButtonHoldOut(false) also resets game speed to 1.
            if ((IsCapturePermit == true) && (TouchArea.IsCheckHolding() == true))
            {
                CaptureButtonHoldOut(false);
                AudioManager _audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
                _audioManager.BgmVolume = BgmVolPrev;
                _audioManager.SeVolume = SeVolPrev;
                _audioManager.UpdateVolume();
            }
        }
    }

    public void CheckPermit(bool _isInit)
    {
        // Refreshes the permission flag from the write-external-storage check. The parameter is
        // not read, and the icon is not updated here.
        bool _isPermit = Util.PermissionCheck("android.permission.WRITE_EXTERNAL_STORAGE");
        IsCapturePermit = _isPermit;
    }

    public void SetPermit(bool _isPermit)
    {
        // Stores the result and swaps the visible button to match.
        IsCapturePermit = _isPermit;
        ChangeCaptureIcon(IsCapturePermit);
    }

    /// <summary>
    /// Keeps exactly one of the touch area and the not-permitted button active, calling SetActive
    /// only when a state actually changes.
    /// </summary>
    private void ChangeCaptureIcon(bool _isPermit)
    {
        bool _touchActive = TouchArea.gameObject.activeInHierarchy;
        bool _noActive = NotPermit.gameObject.activeInHierarchy;

        if (_isPermit == true)
        {
            if (_touchActive == false)
            {
                TouchArea.gameObject.SetActive(true);
            }

            if (_noActive == true)
            {
                NotPermit.gameObject.SetActive(false);
            }
        }
        else
        {
            if (_touchActive == true)
            {
                TouchArea.gameObject.SetActive(false);
            }

            if (_noActive == false)
            {
                NotPermit.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Tells callers whether capture is busy. With permission, that means a shot has been taken and
    /// not yet reset by Init; without it, that the permission dialog is open.
    /// </summary>
    public bool IsCheckCapture()
    {
        if (IsCapturePermit == true)
        {
            return IsCapture;
        }
        else
        {
            return IsCapturePermitDialog;
        }
    }

    public bool IsCaptureTouch()
    {
        return IsTouchOn;
    }
    #endregion

    #region private process
    private void ChangeTouchAreaSize(float _width)
    {
        // Changes only the width; the current height is kept.
        TouchRect.sizeDelta = new Vector2(_width, TouchRect.sizeDelta.y);
    }

    private void ChangeShotImageSize(float _width)
    {
        ShotImage.rectTransform.sizeDelta = new Vector2(_width, ShotImage.rectTransform.sizeDelta.y);
    }

    /// <summary>
    /// Per-frame driver with three branches: permitted, not permitted with no dialog, and dialog
    /// open. In the permitted branch, a save in progress blocks everything; a finished shot leads
    /// to the preview window; otherwise touch input is handled.
    /// </summary>
    public void ProcCapture()
    {
        if (IsCapturePermit == true)
        {
            if (IsCaptureSave == true)
            {//保存処理中.
                return;
            }

            // The preview opens only after a shot was taken, ProcScreenShot has finished loading,
            // and the release animation has ended.
            if ((IsCapture == true) && (IsCaptureWait == false) && (IsAfterIconMove == false))
            {
                UIManager _uiManager = SingletonMonoBehaviour<UIManager>.Instance;
                if (IsCaptureCheck == false)
                {//表示処理.
                    // The first frame builds the window and returns. Later frames run the fade and
                    // then the button handling below.
                    IsCaptureCheck = true;
                    DeleteCheck.gameObject.SetActive(false);
                    CheckCanvas.gameObject.SetActive(true);
                    CheckCanvas.alpha = 0;
                    // The fade is timed with realtime so it is unaffected by the slowed game
                    // speed.
                    CheckAlphaEndTime = Time.realtimeSinceStartup + CheckAlphaTime;

                    //撮影スペースslideコンポーネントタグ配下のcomponent取得
                    Image _image = _uiManager.GetUIChild<Image>(UserUI.eUIKind.Canvas_Capture, CHECK_SS_PATH);
                    RectTransform _frame = (RectTransform)_image.transform.parent;
                    Button _SNSButton = _uiManager.GetUIChild<Button>(UserUI.eUIKind.Canvas_Capture, CHECK_SNS_BUTTTON_PATH);
                    Text _checkText = _uiManager.GetUIChild<Text>(UserUI.eUIKind.Canvas_Capture, CHECK_TEXT_PATH);

                    if (IsCaptureError == false)
                    {   //キャプチャ成功.
                        _frame.gameObject.SetActive(true);
                        _SNSButton.interactable = true;
                        _checkText.text = LocaleTextNames.GetLocaleText(LocaleTextNames.TEXT_NAME.CAPTURE_MESSAGE_ERROR_FALSE);
                        _image.sprite = CaptureSprite;
                        // Scales the sprite uniformly to fit SSCheckSize, and the frame is made
                        // CaptureImageFrameSize larger on each axis.
                        float _changeXScale = SSCheckSize.x / CaptureSprite.rect.width;
                        float _changeYScale = SSCheckSize.y / CaptureSprite.rect.height;
                        float _scale = Mathf.Min(_changeXScale, _changeYScale);

                        _image.rectTransform.sizeDelta = new Vector2(CaptureSprite.rect.width * _scale, CaptureSprite.rect.height * _scale);
                        _frame.sizeDelta = new Vector2(_image.rectTransform.sizeDelta.x + CaptureImageFrameSize, _image.rectTransform.sizeDelta.y + CaptureImageFrameSize);
                    }
                    else
                    {   //キャプチャ失敗.
                        // On a capture error, the image frame is hidden and sharing is disabled;
                        // the window shows only the error text with its buttons.
                        _frame.gameObject.SetActive(false);
                        _SNSButton.interactable = false;
                        _checkText.text = LocaleTextNames.GetLocaleText(LocaleTextNames.TEXT_NAME.CAPTURE_MESSAGE_ERROR_TRUE);
                    }

                    return;
                }
                else
                {
                    // Alpha rises linearly with elapsed realtime. With CheckAlphaTime 0.3, after
                    // 0.15 s the alpha is 1 − 0.15 / 0.3 = 0.5. Input is ignored until it passes
                    // 0.999.
                    if (CheckCanvas.alpha < 0.999f)
                    {
                        CheckCanvas.alpha = 1 - (CheckAlphaEndTime - Time.realtimeSinceStartup) / CheckAlphaTime;
                        return;
                    }

                    // Reads one unique button event for this frame; every later check below
                    // compares against this value.
                    UserUI.eButtonUniquType _type = _uiManager.GetButtonEventUnique();
                    if (_type == UserUI.eButtonUniquType.Capture_OK)
                    {   //保存.
                        // The hidden UI is restored before saving. WriteStorage sets
                        // IsCaptureSave, so the early return above blocks this method until its
                        // Init runs.
                        CaptureUIHideOff();
                        StartCoroutine(WriteStorage());
                        return;
                    }
                    else
                    {   //SNS共有 or 削除.
                        // Sharing runs only on Android and iOS, with the temporary file path.
                        // Afterwards this frame still falls through to the key and delete checks.
                        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
                        {
                            if (_type == UserUI.eButtonUniquType.SNS)
                            {
                                string _againText = LocaleTextNames.GetLocaleText(LocaleTextNames.TEXT_NAME.SNS_PLAY_ADVISE);
                                string _url = string.Empty;
                                eLocaleLanguage _nowLang = SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language;
                                switch (_nowLang)
                                {
                                    case eLocaleLanguage.JP:
                                        _url = " http://share.example/jp";
                                        break;
                                    default:
                                        _url = " http://share.example/en";
                                        break;
                                }

                                string _filePath = CaptureImagePath;
                                SocialConnector.SocialConnector.Share(_againText, _url, _filePath);
                            }
                        }
                    }

                    HardKeyManager _hardKeyMane = SingletonMonoBehaviour<HardKeyManager>.Instance;
                    bool _isHardKeyDelete = false;
                    bool _isHardKeyCheck = false;

                    // The B key opens the delete confirmation when it is hidden. When it is
                    // already shown, B counts as a "no" answer, because _isYes stays false.
                    if (_hardKeyMane.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) == true)
                    {
                        _hardKeyMane.SetInputKeyDelay();

                        if (DeleteCheck.gameObject.activeInHierarchy == false)
                        {
                            _isHardKeyDelete = true;
                        }
                        else
                        {
                            _isHardKeyCheck = true;
                        }
                    }

                    if ((_type == UserUI.eButtonUniquType.Back) || (_isHardKeyDelete == true))
                    {//削除.
                        DeleteCheck.gameObject.SetActive(true);
                        return;
                    }
                    else
                    {
                        bool _isYes = false;
                        // A "no" answer, whether from B or from the buttons, just closes the
                        // confirmation and keeps the preview open.
                        if ((_isHardKeyCheck == true) || _uiManager.IsButtonEventYesNo(ref _isYes))
                        {
                            if (_isYes == true)
                            {   //消す.
                                // Deletes the temporary file, restores the hidden UI, and resets
                                // everything through Init, which also hides the preview window.
                                StartCoroutine(DeleteImage(CaptureImagePath));
                                CaptureUIHideOff();
                                Init(false);
                            }
                            else
                            {   //確認画面に戻る.
                                DeleteCheck.gameObject.SetActive(false);
                            }

                            return;
                        }
                    }
                }
            }
            else
            {   //タッチによる処理を行う.
                if (IsTouchOn == false)
                {
                    if (IsAfterIconMove == true)
                    {   //離した後のUI挙動中.
                        // Release animation after a shot. The progress goes 0→1 over
                        // AfterIconMoveTime in realtime, and the icon moves to (IconEndPosition −
                        // IconInitPosition) × progress. With the defaults, at half time it is at
                        // 45.5.
                        float _normalized = 1 - (IsAfterIconMoveEndTime - Time.realtimeSinceStartup) / AfterIconMoveTime;
                        if (_normalized > 0.9999f)
                        {
                            _normalized = 1f;
                            IsAfterIconMove = false;
                        }

                        //buttonの位置変更.
                        float _toPos = IconEndPosition - IconInitPosition;
                        float _nowPos = _toPos * _normalized;
                        IconRect.anchoredPosition = new Vector2(_nowPos, IconRect.anchoredPosition.y);

                        //シャッター画像のサイズ変更.
                        //減らす値が重要.
                        float _toSize = TouchAreaExpandWidthMin * _normalized;
                        ChangeShotImageSize(ShotImage.sprite.rect.width - _toSize);

                        // When finished, game speed returns to 1 and the icon and shutter snap to
                        // their resting state.
                        if (IsAfterIconMove == false)
                        {
                            SingletonMonoBehaviour<FPSManager>.Instance.ChangeTimeScale(1);
                            IconRect.anchoredPosition = new Vector2(IconInitPosition, IconRect.anchoredPosition.y);
                            ChangeShotImageSize(TouchAreaExpandWidthMin);
                        }
                    }
                    else
                    {
                        // A hold can start only while no shot is pending, so the touch area stays
                        // inert from the shot until Init.
                        if ((IsCapture == false) && (TouchArea.IsCheckHolding() == true))
                        {   //タッチ開始.
                            IsTouchOn = true;
                            IsSlowStart = true;
                            IsShotImageMove = true;
                            // Starts the shutter grow animation and records where the finger went
                            // down, using touch index 0.
                            ShotImageMoveEndTime = Time.realtimeSinceStartup + ShotImageMoveTime;

                            TouchInitPos = SingletonMonoBehaviour<TouchManager>.Instance.GetPositon(0);
                            TouchEndPos = TouchInitPos;

                            ChangeTouchAreaSize(TouchAreaExpandWidthMax);
                            CaptureLogo.gameObject.SetActive(true);
                            CaptureLogo.color = new Color(1f, 1f, 1f, 0.01f);

                            AudioManager _audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
                            // Volumes are saved before halving. They are restored on release, on
                            // reaching the threshold, or on an application pause.
                            BgmVolPrev = _audioManager.BgmVolume;
                            SeVolPrev = _audioManager.SeVolume;
                            _audioManager.BgmVolume /= 2;
                            _audioManager.SeVolume /= 2;
                            _audioManager.UpdateVolume();
                        }
                    }
                }
                else
                {
                    bool _isCancel = false;
                    bool _isCapture = false;
                    if (TouchArea.IsCheckHolding() == true)
                    {//ボタン押下後.
                        TouchEndPos = SingletonMonoBehaviour<TouchManager>.Instance.GetPositon(0);

                        // The icon follows the horizontal drag distance, clamped to its range.
                        // Dragging left or not at all leaves it at IconInitPosition.
                        IconRect.anchoredPosition = new Vector2(Mathf.Clamp(TouchEndPos.x - TouchInitPos.x, IconInitPosition, IconEndPosition), IconRect.anchoredPosition.y);

                        if (IconRect.anchoredPosition.x >= CaptureSlideLength)
                        {
                            _isCapture = true;
                        }

                        if (IsSlowStart == true)
                        {
                            // The speed compounds down by SlowSpeedRate each held frame until the
                            // floor, where IsSlowStart is cleared and the slowdown stops.
                            float _now = SingletonMonoBehaviour<FPSManager>.Instance.GameSpeed * SlowSpeedRate;

                            if (_now <= GameSpeedSlowSpeedMin)
                            {
                                IsSlowStart = false;
                                _now = GameSpeedSlowSpeedMin;
                            }

                            SingletonMonoBehaviour<FPSManager>.Instance.ChangeTimeScale(_now);
                        }

                        Color _logoColor = CaptureLogo.color;
                        // Compounding growth of 20% per frame gives the logo a slow-then-fast
                        // fade-in, capped at LogoAlphaMax.
                        _logoColor.a = Mathf.Clamp(_logoColor.a * 1.2f, 0, LogoAlphaMax);
                        CaptureLogo.color = _logoColor;
                    }
                    else
                    {   //ボタンを離した後.
                        _isCancel = true;
                    }

                    // Releasing the button or crossing the threshold ends the hold, and the saved
                    // volumes are restored either way.
                    if ((_isCancel == true) || (_isCapture == true))
                    {
                        AudioManager _audioManager = SingletonMonoBehaviour<AudioManager>.Instance;
                        _audioManager.BgmVolume = BgmVolPrev;
                        _audioManager.SeVolume = SeVolPrev;
                        _audioManager.UpdateVolume();

                        if (_isCapture == true)
                        {
                            // On a shot, the logo jumps to full alpha and the camera sound plays.
                            // The release animation and ProcScreenShot then start in the same
                            // frame.
                            CaptureLogo.color = new Color(1f, 1f, 1f, LogoAlphaMax);
                            _audioManager.PlaySe(eSeNameExtension.GetName(SingletonMonoBehaviour<SeList>.Instance.CameraSe));

                            IsAfterIconMove = true;
                            IsAfterIconMoveEndTime = Time.realtimeSinceStartup + AfterIconMoveTime;

                            StartCoroutine(ProcScreenShot());
                        }
                        else
                        {
                            // do nothing.
                        }

                        // With success, CaptureButtonHoldOut leaves the icon, shutter, slow speed
                        // and logo as they are. The release animation and ProcScreenShot undo them
                        // later.
                        CaptureButtonHoldOut(_isCapture);
                    }

                    if (IsShotImageMove == true)
                    {
                        // Grow progress is in realtime and divided by game speed. At speed 0.5 the
                        // width reaches the sprite width in half of ShotImageMoveTime, and it is
                        // then clamped.
                        float _normalized = 1 - (ShotImageMoveEndTime - Time.realtimeSinceStartup) / ShotImageMoveTime;

                        //_normalizedの割合やShotImageのサイズでMoveの時間が異なってしまう.
                        float _initSize = ShotImage.sprite.rect.width;
                        float _velocity = _initSize * _normalized * (1f / SingletonMonoBehaviour<FPSManager>.Instance.GameSpeed);
                        if (_velocity >= _initSize)
                        {
                            _velocity = _initSize;
                            IsShotImageMove = false;
                        }
                        ChangeShotImageSize(_velocity);
                    }
                }
            }
        }
        else if (IsCapturePermitDialog == false)
        {
            // Pressing the not-permitted button re-checks the permission. If it is still denied
            // the dialog opens; if it was granted in the meantime, the touch area is shown
            // instead.
            if (SingletonMonoBehaviour<UIManager>.Instance.IsButtonEventUnique(UserUI.eButtonUniquType.CaptureNotPermit))
            {   //許可されていないボタンを押した時の処理.
                CheckPermit(false);
                if (IsCapturePermit == false)
                {
                    IsCapturePermitDialog = true;
                    PermissionCheckUIState(true);
                }
                else
                {
                    ChangeCaptureIcon(IsCapturePermit);
                }
            }
        }
        else
        {
            // Dialog input. With hard-key navigation enabled, left and right move the focus, A
            // reads the focused yes or no, and B means no. Otherwise only B cancels. Touch yes/no
            // buttons are always accepted as well.
            bool _isCheckYes = false;
            bool _dialogCheck = false;
            HardKeyManager _hardKeyMane = SingletonMonoBehaviour<HardKeyManager>.Instance;
            UIManager _uiManager = SingletonMonoBehaviour<UIManager>.Instance;

            if (_hardKeyMane.IsCheckEnable() == true)
            {
                if(_hardKeyMane.GetInputAxis(eHardKeyKind.L_AxisR) == true)
                {
                    _hardKeyMane.MoveGroup(1);
                }
                else if (_hardKeyMane.GetInputAxis(eHardKeyKind.L_AxisL) == true)
                {
                    _hardKeyMane.MoveGroup(-1);
                }
                else if (_hardKeyMane.GetInputKey(eHardKeyKind.A, eHardKeyInput.Down) == true)
                {
                    _dialogCheck = _hardKeyMane.GetGroupButtonYesNo(ref _isCheckYes);
                }
                else if (_hardKeyMane.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) == true)
                {
                    _dialogCheck = true;
                    _isCheckYes = false;
                }
            }
            else if (_hardKeyMane.GetInputKey(eHardKeyKind.B, eHardKeyInput.Down) == true)
            {
                _dialogCheck = true;
                _isCheckYes = false;
                _hardKeyMane.SetInputKeyDelay();
            }

            if ((_dialogCheck == true) || _uiManager.IsButtonEventYesNo(ref _isCheckYes))
            {
                if (_isCheckYes == true)
                {
                    // Registers this object's name and the names of the two callback methods
                    // below, then requests permission. The dialog stays open until one of those
                    // callbacks arrives.
                    Util.PermissionResultSet(this.gameObject.name, "OnPermitMethod", "NotPermitMethod");
                    Util.PermissionRequest("android.permission.WRITE_EXTERNAL_STORAGE");
                }
                else
                {
                    // Declining closes the dialog and restores the UI that was visible before it
                    // opened.
                    IsCapturePermitDialog = false;
                    PermissionCheckUIState(false);
                }
            }
        }
    }

    /// <summary>
    /// Cancelling resets the icon, the shutter, game speed and the logo. On success these are left
    /// for the release animation. Both paths shrink the touch area and clear the hold flags.
    /// </summary>
    private void CaptureButtonHoldOut(bool _isSuccess)
    {
        if (_isSuccess == false)
        {
            IconRect.anchoredPosition = new Vector2(IconInitPosition, IconRect.anchoredPosition.y);
            ChangeShotImageSize(TouchAreaExpandWidthMin);
            SingletonMonoBehaviour<FPSManager>.Instance.ChangeTimeScale(1);
            CaptureLogo.gameObject.SetActive(false);
        }

        ChangeTouchAreaSize(TouchAreaExpandWidthMin);
        IsTouchOn = false;
        IsSlowStart = false;
        IsShotImageMove = false;
    }

    private string GetDataString()
    {
        // Timestamp in the current culture's general format, with colons, slashes, spaces and the
        // exact strings AM and PM removed. The digits and their order therefore depend on the
        // culture.
        string _result = DateTime.Now.ToString("G");

        _result = Util.StringReplace(_result, ":", string.Empty);
        _result = Util.StringReplace(_result, "PM", string.Empty);
        _result = Util.StringReplace(_result, "AM", string.Empty);
        _result = Util.StringReplace(_result, "/", string.Empty);
        _result = Util.StringReplace(_result, " ", string.Empty);

        return ("_" + _result);
    }

    private string GetImageExtention()
    {
        return (".png");
    }

    private IEnumerator ProcScreenShot(string _imageName = SS_DEFAULT_NAME, Action _action = null)
    {
        // Only the default name is localized; any explicit name is used as given.
        if (_imageName.Equals(SS_DEFAULT_NAME))
        {
            eLocaleLanguage _nowLanguage = SingletonMonoBehaviour<LocaleManager>.Instance.m_now_language;
            if (_nowLanguage != eLocaleLanguage.JP)
            {
                _imageName = LocaleTextNames.GetLocaleText(LocaleTextNames.TEXT_NAME.GAME_TITLE).Replace(" ", string.Empty);
            }
        }

        Debug.Log(LOG_TAG + "START");
        try
        {
            Debug.Log(LOG_TAG + "ANALYTICS_SUCCESS");
        }
        catch
        {
            Debug.Log(LOG_TAG + "ANALYTICS_FAILED");
        }

        // IsCapture blocks new holds, and IsCaptureWait keeps ProcCapture from opening the preview
        // until this coroutine ends.
        IsCapture = true;
        IsCaptureWait = true;
        IsCaptureError = false;
        IsCaptureCheck = false;

        CaptureSprite = null;
        CaptureImagePath = string.Empty;

        /* フラッシュ */
        if (IS_FLASH == true)
        {
            GEvent m_evt = SingletonMonoBehaviour<UserLibrary.GEvent>.Instance;
            m_evt.SetFadeColor(Color.white);
            m_evt.FadeIn(0.1f);

            StartCoroutine(Util.DelayMethodTime(0.12f, () => m_evt.FadeOut(0.1f)));
        }

        /* パス指定 */
        CaptureImagePath = _imageName;
        // On mobile, ScreenCapture writes a bare file name under persistentDataPath, so the full
        // path is built for the checks below. Elsewhere, a timestamped relative path serves as
        // both name and path.
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer))
        {
            CaptureImagePath += GetImageExtention();            
            CaptureImageName = CaptureImagePath;
            CaptureImagePath = Path.Combine(Application.persistentDataPath, CaptureImagePath);
        }
        else
        {
            CaptureImagePath += (GetDataString() + GetImageExtention());
            CaptureImageName = CaptureImagePath;
        }
        // Removes any earlier file at the path first, so the existence check below only sees the
        // new capture.
        File.Delete(CaptureImagePath);
        Debug.Log(LOG_TAG + "DELETE");

        // Hides the camera control and field UI before the capture frame; they return only after
        // save or delete.
        CaptureUIHideOn();

        if (IsCaptureImageRateScreenNear == false)
        {
            ScreenCapture.CaptureScreenshot(CaptureImageName, CaptureImageRate);
        }
        else
        {
            float _maxSize = Mathf.Max(Screen.width, Screen.height);
            // Rounds to the nearest integer. For example, 2048 / 1920 gives 1 and 2048 / 1024
            // gives 2.
            int _calcSize = Mathf.RoundToInt(CaptureImageRateScreenNearSize / _maxSize);
            ScreenCapture.CaptureScreenshot(CaptureImageName, _calcSize);
        }
        Debug.Log(LOG_TAG + "CAPTURE");

        /* 書き出し完了待ち */
        float m_latency = 0.0f;
        // Polls each frame until the file exists. Elapsed time accumulates Time.deltaTime, which
        // is scaled frame time, unlike the realtime used by the UI animations.
        for (; ; )
        {
            if (IsCaptureLate == true)
            {
                if (m_latency > CaptureLateTime)
                {
                    IsCaptureError = true;
                    break;
                }
            }

            if (File.Exists(CaptureImagePath) == true)
            {
                break;
            }

            m_latency += Time.deltaTime;
            yield return null;
        }

        /* ロゴを非表示にする */
        CaptureLogo.gameObject.SetActive(false);

        if (IsCaptureError == true)
        {
            Debug.Log(LOG_TAG + "ERROR");
        }

        // The optional callback runs after the wait, and it runs even on error.
        if (_action != null)
        {
            _action();
        }

        if (IsCaptureError == false)
        {
            /* Texture取得 */
            Texture2D m_tex = new Texture2D(0, 0, HpLib_GSystem.GetTextureFormat_2(), false);
            int m_texBogusCount = TextureBogusContinue;
            WaitForSeconds m_bogus_wait = new WaitForSeconds(TextureBogusWaitSecond);
            // Reloads the file until the texture is no longer reported as bogus, waiting
            // TextureBogusWaitSecond between tries. The counter starts at TextureBogusContinue, so
            // there are at most TextureBogusContinue + 1 reads.
            for (; m_texBogusCount >= 0;)
            {
                byte[] m_byte = File.ReadAllBytes(CaptureImagePath);
                m_tex.LoadImage(m_byte);
                if (m_tex.IsTexBogus() == false)
                {
                    // テクスチャ化が終了.
                    break;
                }

                m_texBogusCount -= 1;
                yield return m_bogus_wait;
            }

            // The sprite is created even if the retries ran out, with the pivot at the
            // bottom-left. Apply(true, true) uploads the texture with mipmaps and makes it no
            // longer CPU-readable.
            CaptureSprite = Sprite.Create(m_tex, new Rect(0, 0, m_tex.width, m_tex.height), Vector2.zero);
            m_tex.Apply(true, true);
        }

        // Clearing this flag lets ProcCapture open the preview once the release animation has also
        // ended.
        IsCaptureWait = false;
        Debug.Log(LOG_TAG + "END");
    }

    private IEnumerator DeleteImage(string _path)
    {
        // The file is deleted on the coroutine's first step; it then only waits one frame.
        File.Delete(_path);
        yield return null;
    }

    private IEnumerator WriteStorage()
    {
        // Blocks ProcCapture until Init clears the flag at the end of this coroutine, on every
        // path.
        IsCaptureSave = true;

        string m_path = CaptureImagePath;
        string m_name = CaptureImageName;

        // Off Android, nothing is copied; the state resets after one frame and the temporary file
        // is kept.
        if (Application.platform != RuntimePlatform.Android)
        {
            yield return null;
            Init(false);
            yield break;
        }

        // Strips the extension so the timestamp can be inserted before it.
        m_name = m_name.Replace(GetImageExtention(), string.Empty);

        using (AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment"))
        {
            // Target is the public Pictures directory plus /Screenshots, created and then polled
            // until it exists.
            using (AndroidJavaObject joPublicDir = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", jcEnvironment.GetStatic<string>("DIRECTORY_PICTURES")))
            {
                string m_outputPath = joPublicDir.Call<string>("toString");
                Debug.Log("MediaDir:" + m_outputPath);
                m_outputPath += "/Screenshots";

                if (Directory.Exists(m_outputPath) == false)
                {
                    Directory.CreateDirectory(m_outputPath);
                    for (; Directory.Exists(m_outputPath) == false;)
                    {
                        yield return null;
                    }
                }

                // Final name is base name + timestamp + .png, so repeated saves only collide
                // within the timestamp's resolution.
                m_outputPath += ("/" + m_name + GetDataString() + GetImageExtention());

                try
                {
                    byte[] m_pngBytes = File.ReadAllBytes(m_path);
                    File.WriteAllBytes(m_outputPath, m_pngBytes);
                }
                catch (Exception m_e)
                {
                    Debug.Log("StorageWriteError");
                    Debug.Log(m_e.Message);
                    StartCoroutine(DeleteImage(m_path));
                    Init(false);
                    yield break;
                }
                // Waits until the copy is visible before deleting the source and asking the media
                // scanner to index it.
                while (File.Exists(m_outputPath) == false)
                {
                    Debug.Log("NoFile:" + m_outputPath);
                    yield return null;
                }

                StartCoroutine(DeleteImage(m_path));
                Debug.Log("MediaDirWriteFileOK:" + m_outputPath);

                ScanFile(m_outputPath);
            }
        }

        Init(false);
    }

    /// <summary>
    /// Asks Android's MediaScannerConnection.scanFile to index the new file so gallery apps list
    /// it. A null MIME type passes a null array, which leaves the type for Android to infer.
    /// </summary>
    private static void ScanFile(string _path, string _mimeType = null)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        using (AndroidJavaObject mContext = curActivity.Call<AndroidJavaObject> ("getApplicationContext"))
        using (AndroidJavaClass jcMediaScannerConnection = new AndroidJavaClass("android.media.MediaScannerConnection"))
        using (AndroidJavaClass jcEnvironment = new AndroidJavaClass("android.os.Environment"))
        using (AndroidJavaObject jo = jcEnvironment.CallStatic<AndroidJavaObject>("getExternalStorageDirectory"))
        {
            Debug.Log("scanFile" + _path);

            string[] mimeType = { _mimeType };
            jcMediaScannerConnection.CallStatic("scanFile", mContext, new string[]{ _path }, _mimeType != null ? mimeType: null, null);
        }
    }

    private void CaptureUIHideOn()//OnPreCapture.
    {
        // Guarded by IsUIHide so repeat calls do nothing; CaptureUIHideOff clears the guard.
        if (IsUIHide == true)
        {
            return;
        }
        IsUIHide = true;

        UIManager _uiManager = SingletonMonoBehaviour<UIManager>.Instance;

        AreaGroup.alpha = 0;

        FieldScene _scene = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field);
        // Without a Field scene, only the camera area is hidden. The pad and button flags keep
        // their Init value of false, so CaptureUIHideOff restores just the alpha.
        if(_scene == null)
        {
            return;
        }

        IsPadPrevActive = _uiManager.IsUIActive(UserUI.eUIKind.Canvas_Pad);
        if (IsPadPrevActive == true)
        {
            _uiManager.SetUIActive(UserUI.eUIKind.Canvas_Pad, false);
        }

        GameObject _checkButton = _uiManager.GetUIChild<Transform>(UserUI.eUIKind.Canvas_Field, "FrontCheckButton").gameObject;
        // Records whether the button was visible so it is re-shown only if it was visible before.
        IsFrontButtonPrevActive = _checkButton.activeInHierarchy;
        if (IsFrontButtonPrevActive == true)
        {
            _checkButton.SetActive(false);
        }
    }

    private void CaptureUIHideOff()//OnAfterSave.
    {
        if (IsUIHide == false)
        {
            return;
        }
        IsUIHide = false;

        UIManager _uiManager = SingletonMonoBehaviour<UIManager>.Instance;

        // Re-shows the camera area and then only the field UI that CaptureUIHideOn actually hid.
        AreaGroup.alpha = 1;

        if (IsPadPrevActive == true)
        {
            _uiManager.SetUIActive(UserUI.eUIKind.Canvas_Pad, true);
        }

        if (IsFrontButtonPrevActive == true)
        {
            _uiManager.SetUIChildActive(UserUI.eUIKind.Canvas_Field, "FrontCheckButton", true);
        }
    }

    /// <summary>
    /// パーミッションチェックの挙動中UI状態管理.
    /// </summary>
    public void PermissionCheckUIState(bool _isState)
    {
        UIManager _uiManager = SingletonMonoBehaviour<UIManager>.Instance;

        // Opening snapshots and hides the touch area, preview window, logo and not-permitted
        // button. Closing restores them from the snapshot. Closing without an earlier opening
        // applies the default false values, which hides all four.
        if (_isState == true)
        {
            IsCheckPrevArea = TouchArea.gameObject.activeInHierarchy;
            IsCheckPrevSpace = CheckCanvas.gameObject.activeInHierarchy;
            IsCheckPrevLogo = CaptureLogo.gameObject.activeInHierarchy;
            IsCheckNotPermit = NotPermit.gameObject.activeInHierarchy;

            if (IsCheckPrevArea == true)
            {
                TouchArea.gameObject.SetActive(false);
            }

            if (IsCheckPrevSpace == true)
            {
                CheckCanvas.gameObject.SetActive(false);
            }

            if (IsCheckPrevLogo == true)
            {
                CaptureLogo.gameObject.SetActive(false);
            }

            if (IsCheckNotPermit == true)
            {
                NotPermit.gameObject.SetActive(false);
            }
        }
        else
        {
            TouchArea.gameObject.SetActive(IsCheckPrevArea);
            CheckCanvas.gameObject.SetActive(IsCheckPrevSpace);
            CaptureLogo.gameObject.SetActive(IsCheckPrevLogo);
            NotPermit.gameObject.SetActive(IsCheckNotPermit);
        }

        // The permission panel's visibility follows the state passed in.
        _uiManager.SetUIChildActive( UserUI.eUIKind.Canvas_Capture, PERMISSION_CHECK_PATH, _isState);
    }

    public void OnPermitMethod()
    {
        // The snapshot is restored first, which re-shows the not-permitted button. SetPermit(true)
        // then swaps it for the touch area, so this order matters.
        IsCapturePermitDialog = false;
        PermissionCheckUIState(false);
        SetPermit(true);
    }

    public void NotPermitMethod()
    {
        // Closes the dialog and restores the UI, while the permission flag stays false.
        IsCapturePermitDialog = false;
        PermissionCheckUIState(false);
    }
    #endregion

    #region animation method
    #endregion
}
