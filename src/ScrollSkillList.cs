/*
 * Lists the skills of one character as icon nodes, reading up to 10 slots of btSK_PL for
 * CharCount, where a negative id marks an empty slot. SetNodeCreateLength sets CharCount, calls
 * SetPlayerSkillData for that character, counts the filled slots and sizes the list. SetNodeUnique
 * then maps a node index to the matching filled slot. In battle, each icon is either marked ready
 * or dimmed, depending on silence and IsCheckSkillData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollSkillList : ScrollController
{
    const string READY_PATH = "Ready";
    const string ICON_PATH = "Icon";

    [SerializeField]
    float BattleNonReadyColor = 0.5f;

    public bool IsBattle;
    public bool IsSilence;
    /// <summary>
    /// Character whose slots are read. It is set by SetNodeCreateLength, so nodes must be filled
    /// after that call.
    /// </summary>
    public int CharCount { get; set; }

    protected override void SetNodeUnique(int _index, GameObject _obj)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;

        var maxCnt = 10;

        // Empty slots are skipped and filled ones counted. With filled slots 0, 3 and 4, _index 2
        // selects slot 4.
        for (int ii = 0, cnt = 0; ii < maxCnt; ii++)
        {
            var skillID = origSet.btSK_PL[CharCount, ii, 0];

            if (skillID < 0) continue;

            if (_index != cnt)
            {
                cnt++;
                continue;
            }

            var bSet = _obj.GetComponent<ButtonAnimation>();
            bSet.SelectNumber = skillID;
            bSet.HardKeyGroupIndex = _index;

            var img = _obj.transform.Find(ICON_PATH).gameObject.GetComponent<Image>();

            img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.SkIconSprite[origSet.skillData[skillID, 9]][origSet.skillData[skillID, 10]];

            // Ready requires battle mode, no silence and a true result from IsCheckSkillData.
            // Outside battle the ready mark is hidden and the icon color is not changed.
            if (IsBattle && IsSilence == false && origSet.IsCheckSkillData(0, CharCount, skillID))
            {
                // ready点灯
                _obj.transform.Find(READY_PATH).GetComponent<Image>().gameObject.SetActive(true);
            }
            else
            {
                _obj.transform.Find(READY_PATH).GetComponent<Image>().gameObject.SetActive(false);

                if (IsBattle)
                {
                    // 使用不可はアイコンを暗くする
                    img.color = new Color(BattleNonReadyColor, BattleNonReadyColor, BattleNonReadyColor);
                }
            }

            // フラッシュ確認
            if (NowSelectID != -1)
            {
                if (NowSelectID == bSet.SelectNumber)
                {
                    if(IsBattle)
                    {
                        // In battle the flash covers both the node image and the ready image.
                        bSet.EntryFlashManager(new Image[] { _obj.GetComponent<Image>(), _obj.transform.Find(READY_PATH).GetComponent<Image>() });
                    }
                    else
                    {
                        bSet.EntryFlashManager();
                    }
                }
                else
                {
                    bSet.RemoveFlashManager();
                }
            }

            SetDragEvent(bSet);

            break;
        }
    }

    protected override void SetNodeCreateLength(int _id)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;

        CharCount = _id;
        origSet.SetPlayerSkillData(CharCount);

        var maxCnt = 10;
        var setCnt = 0;

        for (int ii = 0; ii < maxCnt; ii++)
        {
            if (origSet.btSK_PL[CharCount, ii, 0] < 0) continue;

            setCnt++;
        }

        // ノード数が規定以下
        if (setCnt <= NodeLength)
        {
            CreateLength = setCnt;
            ListType = eListType.Limit;
        }
        // 制限付きインフィニットスクロールへ
        else
        {
            CreateLength = NodeLength;
            LimitInfiniteNodeLength = setCnt;
            ListType = eListType.LimitInfinite;
        }
    }
}
