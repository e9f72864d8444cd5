/*
 * Fills the nodes of a scrolling shop list in either buy or sell mode. SetNodeCreateLength picks
 * the mode from its id (0 buys, any other value sells), counts the items that qualify and sizes
 * the list. SetNodeUnique then rescans with the same filter to find which item a node index stands
 * for, and hands it to SetNode, which fills the name, price, icon, button state, flash and drag
 * handling. IsBuy is shared by these calls, so SetNodeCreateLength has to run before nodes are
 * filled, or they use the previous mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollShopList : ScrollController
{
    const string NAME_PATH = "Name";
    const string GOLD_PATH = "Gold";
    const string ICON_PATH = "Icon";

	/// <summary>
	/// Bit mask of item kinds sold here. Kind k is tested at bit k-1, so a value of 5 (binary 101)
	/// offers kinds 1 and 3.
	/// </summary>
	public		int			ShopKind;
    bool IsBuy = true;

    /// <summary>
    /// Walks the qualifying items, counting skips in cnt until it reaches the _index-th one. With
    /// qualifying items at 2, 5 and 7 and _index 1, item 5 is chosen. An index past the last
    /// qualifying item leaves the node untouched.
    /// </summary>
    protected override void SetNodeUnique(int _index, GameObject _obj)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        int maxNum;

        if (IsBuy)
        {
            maxNum = origSet.itemData.GetLength(0);

            // ショップ購入可能アイテム種類判定
            for (int ii = 0, cnt = 0; ii < maxNum; ii++)
            {
                if (IsCheckBuyItem(origSet.itemData[ii, 3]) == false) continue;

                if (_index != cnt)
                {
                    cnt++;
                    continue;
                }

                var bSet = _obj.GetComponent<ButtonAnimation>();
                // The hard-key index is the node's list position, while SetNode stores the item id
                // as SelectNumber.
                bSet.HardKeyGroupIndex = _index;

                SetNode(_obj, ii);
                break;
            }
        }
        else
        {
            maxNum = origSet.GetItemArrayLength();

            // ショップ売却可能アイテム判定
            for (int ii = 0, cnt = 0; ii < maxNum; ii++)
            {
                if (IsCheckSellItem(ii) == false) continue;

                if (_index != cnt)
                {
                    cnt++;
                    continue;
                }

                var bSet = _obj.GetComponent<ButtonAnimation>();
                bSet.HardKeyGroupIndex = _index;

                SetNode(_obj, ii);
                break;
            }
        }
    }

    /// <summary>
    /// Buy prices come from column 4 of itemData and sell prices from column 5. In buy mode the
    /// button is always interactable; in sell mode it is interactable only while at least one is
    /// owned.
    /// </summary>
    public void SetNode(GameObject _obj, int _itemID)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        var bSet = _obj.GetComponent<ButtonAnimation>();
        bSet.SelectNumber = _itemID;

        // 文字列設定
        _obj.transform.Find(NAME_PATH).GetComponent<Text>().text = origSet.itemStr[_itemID, 0];

        bool interactFlag = true;

        if (IsBuy)
        {
            _obj.GetComponent<Button>().interactable = interactFlag;
            _obj.transform.Find(GOLD_PATH).GetComponent<Text>().text = origSet.itemData[_itemID, 4] + "金币";
        }
        else
        {
            if (origSet.GetItem(_itemID) <= 0)
            {
                _obj.GetComponent<Button>().interactable = false;
            }
            else
            {
                _obj.GetComponent<Button>().interactable = true;
            }
            _obj.transform.Find(GOLD_PATH).GetComponent<Text>().text = origSet.itemData[_itemID, 5] + "金币";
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

        {
            var img = _obj.transform.Find(ICON_PATH).gameObject.GetComponent<Image>();
            // The icon is looked up two levels deep, by columns 9 and 10 of the item's row.
            img.sprite = SingletonMonoBehaviour<OriginalTexture>.Instance.ItemSprite[origSet.itemData[_itemID, 9]][origSet.itemData[_itemID, 10]];
        }


        // ドラッグ設定
        SetDragEvent(bSet);
    }

    /// <summary>
    /// Example: with NodeLength 8 and 20 qualifying items, 8 nodes are built and
    /// LimitInfiniteNodeLength becomes 20 so the nodes are recycled. With 5 items, exactly 5 fixed
    /// nodes are built; with none, CreateLength is 0.
    /// </summary>
    protected override void SetNodeCreateLength(int _id)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;
        int maxNum;
        int cnt = 0;

        if (_id == 0)    // 購入
        {
            IsBuy = true;
        }
        else   // 売却
        {
            IsBuy = false;
        }


        if (IsBuy)
        {
            maxNum = origSet.itemData.GetLength(0);

            // ショップ購入可能アイテム種類判定
            for (int ii = 0; ii < maxNum; ii++)
            {
                if (IsCheckBuyItem(origSet.itemData[ii, 3]) == false) continue;
                cnt++;
            }
        }
        else
        {
            maxNum = origSet.GetItemArrayLength();

            // ショップ売却可能アイテム判定
            for (int ii = 0; ii < maxNum; ii++)
            {
                if (IsCheckSellItem(ii) == false) continue;
                cnt++;
            }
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


    private bool IsCheckBuyItem(int _kind)
    {
        // 除外
        if (_kind == (int)eShopItemKind.NONE) return false;

        if ((ShopKind & (1 << (_kind - 1))) > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// An item appears for sale only if at least one is owned and its isItem flag in column 0 is
    /// set.
    /// </summary>
    private bool IsCheckSellItem(int _id)
    {
        OriginalGameData origSet = SingletonMonoBehaviour<OriginalGameData>.Instance;

        // 所有数が0
        if (origSet.GetItem(_id) <= 0)
        {
            return false;
        }

        // 売却不可
        if (origSet.isItem[_id, 0] == false)
        {
            return false;
        }

        // ここまで来たら表示される
        return true;
    }
}
