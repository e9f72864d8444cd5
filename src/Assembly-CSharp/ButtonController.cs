/*
 * Base for UI buttons. It stores a button type, group, unique type, select number and an Action,
 * and registers itself with the UIManager in Start. ClickButton runs the Action, then the
 * derived-class hook, then the click sound. The sound can be switched off per button, or
 * suppressed while a GMessage is active or the field scene reports a cancel in progress.
 */
using System;
using UnityEngine;
using UserUI;
using UserLibrary;

[RequireComponent(typeof(RectTransform))]
public class ButtonController : MonoBehaviour
{
    /// <summary>
	/// ボタンの種類
	/// </summary>
    [SerializeField]
    [Tooltip("ボタンの種類を選択してください")]
	private eButtonType actionType;

    /// <summary>
    /// ボタンのグループ
    /// 同じ階層で押せるボタンを制御する
    /// </summary>
    [SerializeField]
    [Range(0,100)]
    [Tooltip("ボタンの所属するグループ番号を設定してください。\n同じ階層に同じ種類のボタンが複数ある場合は、\nグループ単位で処理が判定されます。\n必要なければ初期値で問題ありません。")]
    private int groupNumber = 0;

	/// <summary>
	/// ボタンのUniqueType
	/// 指定すると特殊なボタン処理が可能
	/// </summary>
	[SerializeField]
    [Tooltip("ボタンの種類を設定してください。\nNone は初期値なので使用できません。")]
    private eButtonUniquType uniqueType;

    /// <summary>
    /// キャンセル時の効果音停止
    /// </summary>
    [SerializeField]
    private bool isEventCanselSE;

	/// <summary>
	/// ボタンイベント
	/// </summary>
	private Action buttonEvent;

    /// <summary>
    /// -1 marks the button as not being a numbered choice.
    /// </summary>
    [SerializeField]
    [Range(-1, 9999)]
    [Tooltip("ボタンを選択肢として使用する場合、\n何番目の選択肢なのか設定してください。\n-1は初期値なので使用できません。")]
    private int selectNumber = -1;
    
    [SerializeField]
    [Tooltip("ボタンを押した時にSEを鳴らすかどうかの判定です。")]
    private bool isPlaySe = true;

    public eButtonType ActionType
    {
        get{ return actionType; }
        set { actionType = value; }
    }
    
    public int GroupNumber
    {
        get { return groupNumber; }
        set { groupNumber = value; }
    }

    public int SelectNumber
    {
        get { return selectNumber; }
        set { selectNumber = value; }
    }

    public eButtonUniquType UniqueType
    {
        get { return uniqueType; }
        set { uniqueType = value; }
    }

    public bool IsPlaySe
    {
        get { return isPlaySe; }
        set { isPlaySe = value; }
    }

    public bool IsEventCanselSE
    {
        get
        {
            return isEventCanselSE;
        }
    }

    /// <summary>
    /// ボタンのイベント取得
    /// </summary>
    public Action ButtonEvent
    {
        get { return buttonEvent; }
    }

    /// <summary>
	/// アクションの登録
	/// </summary>
	/// <param name="_event">ボタンイベント</param>
    public void SetButtonEvent(Action _event)
    {
        // Replaces every previously registered handler.
        buttonEvent = _event;
    }
	
	/// <summary>
	/// アクションの登録
	/// </summary>
	/// <param name="_event">ボタンイベント</param>
	public void AddButtonEvent(Action _event)
	{
		// Adds to the multicast delegate, so handlers run in the order they were added.
		buttonEvent += _event;
	}

	protected virtual void Start()
    {
		//ボタンイベント
        SingletonMonoBehaviour<UIManager>.Instance.SetButtonAction(this);
	}

	/// <summary>
	/// SEの再生
	/// </summary>
	public virtual void PlaySe()
	{
		if (!IsPlaySe)
		{
			return;
		}

		// The cancel checks apply only to buttons flagged with isEventCanselSE. With no field
		// scene loaded, the sound still plays.
		if (IsEventCanselSE)
		{
			if (SingletonMonoBehaviour<GMessage>.Instance.IsActive)
			{
				return;
			}

			FieldScene field = SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(
					UserScene.eSceneKind.Field);

			if (field != null)
			{
				if (field.IsCheckCanselProc())
				{
					return;
				}
			}
		}
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(
			SingletonMonoBehaviour<SeList>.Instance.ButtonDefault.GetName());
	}

	/// <summary>
	/// 派生クラスのボタン押下時処理
	/// </summary>
	protected virtual void DeriveClickButton()
	{
		
	}

    /// <summary>
	/// ボタンがクリックされた時に呼ばれる処理
	/// </summary>
    public void ClickButton()
    {
        // Without a registered event, nothing runs: neither the derived hook nor the sound.
        if (ButtonEvent != null)
        {
            ButtonEvent();
			
			//派生クラスのボタン押下時処理呼び出し
			DeriveClickButton();

			PlaySe();
        }
    }
}
