/*
 * Shows a damage or heal number as a row of digit images under the object's Parent/Digit_N
 * children, then hands the fade-out to the UI manager. CreateImage splits the value into decimal
 * digits and hides every slot through SetDigitImageActive. It then re-enables one slot per digit
 * and takes each sprite from GetDamageSprite, using the array chosen by the damage kind. The
 * battle damage canvas alpha is set to 1 before the digits are placed and its fade is started
 * afterwards, so each call replaces whatever number was showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class NumberImageCreate : MonoBehaviour
{
    //==================================================================================
    //定数
    //==================================================================================
    //------------------------------------------------------
    //表示数
    //------------------------------------------------------
    private const int NUMBER_MAX = 10;

    //------------------------------------------------------
    //ダメージタイプ
    //------------------------------------------------------
    public const int NORMAL_DAMAGE = 0;
    /// <summary>
    /// Kind values for CreateImage. GetDamageSprite maps 0, 1 and 2 to the normal, heal and
    /// critical arrays, and any other value yields a null sprite.
    /// </summary>
    public const int HEAL_DAMAGE = 1;
    public const int CRITICAL_DAMAGE = 2;

    //------------------------------------------------------
    //ＵＩパーツパス
    //------------------------------------------------------
    private const string PARENT_PATH = "Parent";
    /// <summary>
    /// The slot index is appended to this path, so slot 0 is Parent/Digit_0, and the hierarchy
    /// needs one such child for each digit that can be shown.
    /// </summary>
    private const string DIGIT_PATH = "Parent/Digit_";

    //==================================================================================
    //フィールド
    //==================================================================================

    //------------------------------------------------------
    //設定項目
    //------------------------------------------------------
    [SerializeField]
    [RangeAttribute(1, NUMBER_MAX)]
    [TooltipAttribute("ダメージ種類の数を設定してください。\n画像の種類の数になります。")]
    private int damageCount = 3;

    /// <summary>
    /// SetDigitImageActive walks slots 0 to digitCount-1, so each of those Digit_ children must
    /// exist, or Find returns null and the call throws.
    /// </summary>
    [SerializeField]
    [RangeAttribute(1, 20)]
    [TooltipAttribute("使用できる桁数を設定してください。\n設定した数分Parent以下のDigitが必要になります")]
    private int digitCount = 9;

    [SerializeField]
    [RangeAttribute(0, 3)]
    [TooltipAttribute("表示時間を設定してください。")]
    private float drawTime = 0.8f;

    //------------------------------------------------------
    //ダメージスプライトデータ
    //------------------------------------------------------
    [SerializeField]
    [TooltipAttribute("使用するダメージSpriteを設定してください。")]
    public Sprite[] normalDamageSprite = new Sprite[NUMBER_MAX];

    /// <summary>
    /// Like the normal array above, each sprite array is indexed by one decimal digit 0–9, which is
    /// why NUMBER_MAX both sizes the arrays and divides the number in CreateImage.
    /// </summary>
    [SerializeField]
    [TooltipAttribute("使用するダメージSpriteを設定してください。")]
    public Sprite[] healDamageSprite = new Sprite[NUMBER_MAX];

    [SerializeField]
    [TooltipAttribute("使用するダメージSpriteを設定してください。")]
    public Sprite[] criticalDamageSprite = new Sprite[NUMBER_MAX];

    //==================================================================================
    //プロパティ
    //==================================================================================

    //------------------------------------------------------
    //設定項目
    //------------------------------------------------------
    /// <summary>
    /// ダメージ種類数のgetter
    /// </summary>
    public int DamageCount
    {
        get { return damageCount; }
        set { damageCount = value; }
    }

    /// <summary>
    /// 数字の桁数のgetter
    /// </summary>
    public int DigitCount
    {
        get { return digitCount; }
    }

    /// <summary>
    /// 表示時間のgetter
    /// </summary>
    public float DrawTime
    {
        get { return drawTime; }
    }

    //------------------------------------------------------
    //表示
    //------------------------------------------------------
    /// <summary>
    /// 現在の表示時間のgetter
    /// </summary>
    private float NowDrawTime
    {
        get;
        set;
    }

    /// <summary>
    /// 表示状態のフラグのgetter
    /// </summary>
    private bool IsDraw
    {
        get;
        set;
    }

    //==================================================================================
    //メソッド
    //==================================================================================

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        Init();
    }

    /// <summary>
    /// 各種初期化
    /// </summary>
    private void Init()
    {
        NowDrawTime = 0.0f;
        IsDraw = false;
    }

    //------------------------------------------------------
    //表示非表示系
    //------------------------------------------------------
    /// <summary>
    /// 数字表示設定
    /// </summary>
    /// <param name="_isActive">表示状態</param>
    private void SetDigitImageActive(bool _isActive)
    {
        for (int i = 0; i < digitCount; i++)
        {
            transform.Find(DIGIT_PATH + i).gameObject.SetActive(_isActive);
        }
    }

    //------------------------------------------------------
    //設定系
    //------------------------------------------------------
    /// <summary>
    /// ダメージスプライトのgetter
    /// </summary>
    private Sprite GetDamageSprite(int _kind, int _num)
    {
        switch (_kind)
        {
            case NORMAL_DAMAGE:
                return normalDamageSprite[_num];

            case HEAL_DAMAGE:
                return healDamageSprite[_num];

            case CRITICAL_DAMAGE:
                return criticalDamageSprite[_num];
        }

        // Reached for any kind other than the three constants, which leaves the digit image with a
        // null sprite.
        return null;
    }

    //------------------------------------------------------
    //生成系
    //------------------------------------------------------
    /// <summary>
    /// ダメージ表示
    /// </summary>
    /// <param name="_kind">ダメージ種類</param>
    /// <param name="_damage">ダメージ数</param>
    public void CreateImage(int _kind, int _damage)
    {
        int temp = _damage;
        var list = new List<int>();

        // 1の位から10で割っていき十の位から表示させる
        while (temp != 0)
        {
            // Digits come out least significant first: 305 gives the list [5, 0, 3], so Digit_0
            // shows 5, Digit_1 shows 0 and Digit_2 shows 3. A damage of 0 never enters the loop,
            // which leaves the list empty and every slot hidden. The value must be non-negative,
            // since C# remainders of negative numbers are negative and would be used as sprite
            // indices.
            _damage = temp % NUMBER_MAX;
            temp /= NUMBER_MAX;
            list.Add(_damage);
        }

        // アルファを１にして前のフェードを中止する
        SingletonMonoBehaviour<UIManager>.Instance.SetUIAlpha(UserUI.eUIKind.Canvas_Battle_Damage, 1.0f);
        // Hides every slot first so digits left from a longer previous number vanish. Only
        // list.Count slots are turned back on, and that count must not exceed the Digit_ children
        // present.
        SetDigitImageActive(false);
        for (int i = 0; i < list.Count; ++i)
        {
            GameObject obj = transform.Find(DIGIT_PATH + i).gameObject;
            obj.SetActive(true);
            obj.GetComponent<Image>().sprite = GetDamageSprite(_kind, list[i]);
        }

        // フェード開始
        SingletonMonoBehaviour<UIManager>.Instance.SetUIFade(UserUI.eUIKind.Canvas_Battle_Damage, DrawTime, 0);
    }
}
