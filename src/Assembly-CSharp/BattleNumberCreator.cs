/*
 * Shows battle damage numbers as rows of per-digit sprites, pooling one view object per number and
 * one root object per digit. CreateNumber splits the value into digits, claims a free view or
 * creates one, then places and prepares each digit's BattleNumberRoot and queues its start action
 * and delay. The view stays waiting until PlayWaitingAllAnimation fires those start actions. After
 * that, Update calls every digit's PlayMotion each frame for views that are shown and not waiting.
 * The last digit's end callback returns the view to the pool, found through the view index stored
 * on the digit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleNumberCreator : MonoBehaviour
{
    [SerializeField] private GameObject numberView = null;
    [SerializeField] private GameObject numberRoot = null;

    /// <summary>
    /// Pool of views. The index of an entry is returned by CreateNumber and stored as each digit's
    /// ListIndex, so this class only appends to the list and never reorders it.
    /// </summary>
    private List<BattleNumberViewClass> viewList = new List<BattleNumberViewClass>();

    /// <summary>
    /// Indexed by the motion index taken from eBattleNumberKind; it supplies the digit spacing
    /// (MarginX) and the motion curves passed to every digit.
    /// </summary>
    [SerializeField] private BattleNumberMotionCtrl[] MotionCtrl = null;

    [Header("----- Position Setting -----")]
    [SerializeField] private float ComboPosMin = -100.0f;
    [SerializeField] private float ComboPosMax = 100.0f;

    [Header("----- Delay Setting -----")]
    [SerializeField] private float MutilDelayTime = 0.05f;
    [SerializeField] private float ComboDelayTime = 0.23f;

    /// <summary>
    /// Scratch digit list refilled by each DivisionNumber call, least significant digit first.
    /// </summary>
    private List<int> NumberDivList = new List<int>();

    public GameObject NumberView
    {
        get { return numberView; }
        set { numberView = value; }
    }

    public GameObject NumberRoot
    {
        get { return numberRoot; }
        set { numberRoot = value; }
    }

    public List<BattleNumberViewClass> ViewList
    {
        get { return viewList; }
        set { viewList = value; }
    }

    /// <summary>
    /// False from Awake until Start. While it is false, CreateNumber returns -1 and Update does
    /// nothing.
    /// </summary>
    private bool IsListCreate { get; set; }

    [Serializable]
    public class BattleNumberViewClass
    {
        [SerializeField] private GameObject viewObject = null;
        [SerializeField] private bool isView = false;
        [SerializeField] private bool isWaiting = false;
        [SerializeField] public int MotioCtrlIndex = 0;

        public List<RectTransform> RootList = new List<RectTransform>();
        /// <summary>
        /// The three lists run in parallel with one entry per digit, so index j in each list refers
        /// to the same digit.
        /// </summary>
        public List<Action> PlayActionList = new List<Action>();
        public List<Action> PlaySetActionList = new List<Action>();
        public List<float> DelayTimeList = new List<float>();

        public BattleNumberViewClass(GameObject _obj, bool _isView = false, bool _isWait = false)
        {
            ViewObject = _obj;
            IsView = _isView;
            IsWaiting = _isWait;
        }

        public GameObject ViewObject
        {
            get { return viewObject; }
            set { viewObject = value; }
        }

        public bool IsView
        {
            get { return isView; }
            set { isView = value; }
        }

        public bool IsWaiting
        {
            get { return isWaiting; }
            set { isWaiting = value; }
        }
    }

    private void Awake()
    {
        IsListCreate = false;
    }

    private void Start()
    {
        IsListCreate = true;
    }

    /// <summary>
    /// Returns the ViewList index used for this number, or -1 before Start or when there are no
    /// digits to show.
    /// </summary>
    public int CreateNumber(BattleScene _scene, int _number, int _damageKind, int _comboCount, Vector2 _pos)
    {
        if (!IsListCreate)
        {
            return -1;
        }

        //桁数の分割
        DivisionNumber(_number);

        int digitCount = NumberDivList.Count;

        if (digitCount == 0)
        {
            //表示する数字がない。
            return -1;
        }

        // The motion is picked by casting the value itself to eBattleNumberKind, for positive and
        // negative values alike.
        int motionIndex = ((eBattleNumberKind)_number).GetMotionIndex();

        //使用していないクラスを見つける
        int useClassIndex = -1;
        
        // Reuses the first view whose previous number has finished; a new view is instantiated
        // only when every view is still showing.
        for (int i = 0, max = ViewList.Count; i < max; i++)
        {
            if (!ViewList[i].IsView)
            {
                useClassIndex = i;
                break;
            }
        }

        //見つからなかった場合新規作成
        if (useClassIndex == -1)
        {
            GameObject newObj = Instantiate(NumberView, this.transform, false);
            ViewList.Add(new BattleNumberViewClass(newObj));

            useClassIndex = ViewList.Count - 1;
        }

        //クラスの使用する設定
        ViewList[useClassIndex].IsView = true;
        // IsWaiting keeps Update from driving this view until PlayWaitingAllAnimation runs. The
        // action lists are cleared because the loop below rebuilds them digit by digit.
        ViewList[useClassIndex].IsWaiting = true;
        ViewList[useClassIndex].MotioCtrlIndex = motionIndex;
        ViewList[useClassIndex].PlayActionList.Clear();
        ViewList[useClassIndex].PlaySetActionList.Clear();
        ViewList[useClassIndex].DelayTimeList.Clear();
        
        //コンボの場合少し位置をズラす
        if (_comboCount > 0)
        {
            // Combo hits get independent random x and y offsets in [ComboPosMin, ComboPosMax] so
            // stacked numbers do not overlap exactly.
            _pos.x += UnityEngine.Random.Range(ComboPosMin, ComboPosMax);
            _pos.y += UnityEngine.Random.Range(ComboPosMin, ComboPosMax);
        }

        //横幅設定
        float width = MotionCtrl[motionIndex].MarginX;
        
        //ナンバーの誕生地点
        _pos.x += (digitCount - 1) * (width / 2);

        //rootの数
        int rootCount = ViewList[useClassIndex].RootList.Count;

        //生成
        for (int i = 0; i < digitCount; i++)
        {
            // _pos.x was moved right by half the row width, and digit i sits at _pos.x - i*width,
            // so the row is centred on the requested point with the units digit (i = 0) on the
            // right. For example, 3 digits at width 40 sit at offsets +40, 0 and -40.
            RectTransform rect = null;

            // Roots are reused by position. A new root is instantiated under the view only when
            // this number has more digits than any earlier number shown in that view.
            if (i >= rootCount)
            {
                //生成と位置設定
                GameObject newObj = Instantiate(NumberRoot, ViewList[useClassIndex].ViewObject.transform, false);
                rect = (RectTransform)newObj.transform;

                ViewList[useClassIndex].RootList.Add(rect);
            }
            else
            {
                rect = ViewList[useClassIndex].RootList[i];
            }
            
            //次の座標へ
            rect.anchoredPosition = 
                new Vector2(
                    _pos.x - (i * width), 
                    _pos.y
                );

            //番号のRect
            BattleNumberRoot divRect = rect.gameObject.GetComponent<BattleNumberRoot>();

            //モーション設定
            divRect.Create(MotionCtrl[motionIndex], 
                _scene.GetNumberSprite(NumberDivList[i], _damageKind), useClassIndex);

            //終了判定
            if (i == digitCount - 1)
            {
                // Only the last digit, which is the most significant and the last to start, gets
                // the end callback that frees the view.
                divRect.PlayEnd = EndProc;
            }

            //プレイ
            ViewList[useClassIndex].PlayActionList.Add(divRect.PlayMotion);
            
            ViewList[useClassIndex].PlaySetActionList.Add(divRect.PlayMotionSet);

            // For example, with combo 2, digit 1 waits 1*0.05 + 2*0.23 = 0.51 s, so digits start
            // staggered and later combo hits start later.
            ViewList[useClassIndex].DelayTimeList.Add(i * MutilDelayTime + (_comboCount * ComboDelayTime));
        }

        return useClassIndex;
    }

    /// <summary>
    /// Fills NumberDivList with the digit sprite indices for a value. Non-negative values are split
    /// into decimal digits; negative values are treated as eBattleNumberKind codes.
    /// </summary>
    public void DivisionNumber(int _number)
    {
        NumberDivList.Clear();

        if (_number >= 0)
        {
            // Zero is added directly because the division loop below would not run for it and
            // would leave the list empty.
            if (_number == 0)
            {
                //そのまま生成する
                NumberDivList.Add(0);

                return;
            }

            //分割
            int value = _number;

            // For example, 1234 yields 4, 3, 2, 1, which is the right-to-left placement order that
            // CreateNumber uses.
            while (value != 0)
            {
                _number = value % 10;
                value /= 10;
                NumberDivList.Add(_number);
            }
        }
        else
        {
            //桁数取得
            int max = ((eBattleNumberKind)_number).GetDigitCount();

            // Adds the descending sequence max-1 down to 0. For example, a digit count of 3 gives
            // 2, 1, 0.
            for (int i = 0; i < max; i++)
            {
                NumberDivList.Add(max - (i + 1));
            }
        }
    }

    /// <summary>
    /// Returns the view to the pool. The digit's ListIndex was set to the view's ViewList index in
    /// Create.
    /// </summary>
    private void EndProc(BattleNumberRoot _root)
    {
        ViewList[_root.ListIndex].IsView = false;
    }

    /// <summary>
    /// Starts every view queued by CreateNumber. Each digit's PlayMotionSet runs at once when its
    /// delay is 0, otherwise after that delay through a coroutine.
    /// </summary>
    public void PlayWaitingAllAnimation()
    {
        for (int i = 0, max = ViewList.Count; i < max; i++)
        {
            if (ViewList[i].IsWaiting)
            {
                ViewList[i].IsWaiting = false;

                for (int j = 0, max2 = ViewList[i].PlaySetActionList.Count; j < max2; j++)
                {
                    if (ViewList[i].DelayTimeList[j] > 0.0f)
                    {
                        StartCoroutine(Util.DelayMethodTime(ViewList[i].DelayTimeList[j], ViewList[i].PlaySetActionList[j]));
                    }
                    else
                    {
                        ViewList[i].PlaySetActionList[j]();
                    }
                }
            }
        }
    }

    //数値のモーション再生
    private void Update()
    {
        if (!IsListCreate)
        {
            return;
        }

        //全てのクラスたちをぐるぐる見て再生していく
        int count;

        // PlayMotion is called for every digit of every running view. Delayed digits do nothing
        // until their PlayMotionSet has set them playing.
        for (int i = 0, max = ViewList.Count; i < max; i++)
        {
            if (!ViewList[i].IsView)
            {
                continue;
            }

            if (ViewList[i].IsWaiting)
            {
                continue;
            }

            count = ViewList[i].PlayActionList.Count;

            for (int j = 0; j < count; j++)
            {
                ViewList[i].PlayActionList[j]();
            }
        }
    }
}
