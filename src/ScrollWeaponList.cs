/*
 * Lists owned equipment of one category for one character. SetNodeCreateLength stores the category
 * in ItemID and counts the items IsCheckItemKind accepts. SetNodeUnique rescans with the same
 * filter to find the item for a node index, then fills its name, the value from weaponData column
 * 2, a mark chosen by weapon kind, the icon, the flash state and drag handling. CharaID must be
 * set before either call, because the filter reads it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollWeaponList : ScrollController
{
    const string NAME_PATH = "Name";
    const string VALUE_PATH = "Value";
    const string S_ICON_PATH = "SIcon";
    const string ICON_PATH = "Icon";

    [SerializeField]
    Sprite ATSprite;
    [SerializeField]
    Sprite DFSprite;


    /// <summary>
    /// Category filter; only 5 and 6 can match any item.
    /// </summary>
    int ItemID { get; set; }
    public int CharaID { get; set; }


    protected override void SetNodeUnique(int _index, GameObject _obj)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        var maxCnt = origSet.GetItemArrayLength();

        // Skips are counted in cnt until the _index-th accepted item is reached. An index past the
        // last accepted item leaves the node untouched.
        for (int ii = 0, cnt = 0; ii < maxCnt; ii++)
        {
            if (IsCheckItemKind(ii) == false) continue;

            if (_index != cnt)
            {
                cnt++;
                continue;
            }

            var bSet = _obj.GetComponent<ButtonAnimation>();
            // SelectNumber takes column 0 of the item's row rather than the loop index, and the
            // flash comparison below uses that value.
            bSet.SelectNumber = origSet.itemData[ii, 0];
            bSet.HardKeyGroupIndex = _index;

            // 文字列設定
            _obj.transform.Find(NAME_PATH).gameObject.GetComponent<Text>().text = origSet.itemStr[ii, 0];
            _obj.transform.Find(VALUE_PATH).gameObject.GetComponent<Text>().text = origSet.weaponData[origSet.itemData[ii, 8], 2].ToString();

            // マーク表示
            switch (origSet.weaponData[origSet.itemData[ii, 8], 1])
            {
                case (int)eWeponKind.TYPE_AT:
                    _obj.transform.Find(S_ICON_PATH).gameObject.GetComponent<Image>().sprite = ATSprite;
                    break;
                case (int)eWeponKind.TYPE_DF:
                    _obj.transform.Find(S_ICON_PATH).gameObject.GetComponent<Image>().sprite = DFSprite;
                    break;
            }

            {
                var img = _obj.transform.Find(ICON_PATH).gameObject.GetComponent<Image>();
                img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[origSet.itemData[ii, 9]][origSet.itemData[ii, 10]];
            }


            // フラッシュ確認
            if (NowSelectID != -1)
            {
                if (NowSelectID == bSet.SelectNumber)
                {
                    bSet.EntryFlashManager();
                }
                else
                {
                    bSet.RemoveFlashManager();
                }
            }

            // ドラッグ設定
            SetDragEvent(bSet);
            break;
        }
    }

   protected override void SetNodeCreateLength(int _id)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        ItemID = _id;
        var maxNum = origSet.GetItemArrayLength();
        var cnt = 0;

        // 指定アイテム抽出数確認
        for (int ii = 0; ii < maxNum; ii++)
        {
            if (IsCheckItemKind(ii) == false) continue;

            cnt++;
        }


        // ノード数が規定以下
        if (cnt <= NodeLength)
        {
            CreateLength = cnt;
            ListType = eListType.Limit;
        }
        // 制限付きインフィニットスクロールへ
        else
        {
            CreateLength = NodeLength;
            LimitInfiniteNodeLength = cnt;
            ListType = eListType.LimitInfinite;
        }
    }

    // カテゴリ判定
    private bool IsCheckItemKind(int _id)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;

        // 所持数0
        if (origSet.GetItem(_id) <= 0) return false;

        // 武器以外の指定
        switch (ItemID)
        {
            case 5:
                if (origSet.itemData[_id, 1] < 5) return false;
                if (origSet.itemData[_id, 1] >= 6) return false;
                if ((origSet.weaponData[origSet.itemData[_id, 8], 7] & (1 << CharaID)) == 0) return false;
                break;
            case 6:
                if (origSet.itemData[_id, 1] < 6) return false;
                if (origSet.itemData[_id, 1] >= 7) return false;
                if ((origSet.weaponData[origSet.itemData[_id, 8], 7] & (1 << CharaID)) == 0) return false;
                break;

            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// Starts from the owned count and subtracts one for each party slot (0 to 3) whose character
    /// holds this item in dataChara column 2 or 3. Owning 2 with two members each holding one
    /// yields 0, so the result is false. Negative party entries are skipped.
    /// </summary>
    private bool IsCheckOtherPlayerEquip(int _id)
    {
        int cnt;

        // 所持数取得
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        cnt = origSet.GetItem(_id);

        // 他プレイヤー装備数取得
        {
            int ii;

            for (int jj = 0; jj < 4; jj++)
            {
                // パーティ確認
                ii = origSet.dataParty[jj];

                if (ii < 0) continue;

                if (_id == origSet.dataChara[ii][2])
                {
                    cnt--;
                }

                if (_id == origSet.dataChara[ii][3])
                {
                    cnt--;
                }
            }
        }


        return cnt > 0;
    }
}
