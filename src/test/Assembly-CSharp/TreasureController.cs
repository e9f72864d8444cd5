/*
 * Sets up a treasure chest NPC from a GEvent data stream, shows its closed or open animation, and
 * may hide it depending on a flag and a random roll. When the chest is used, OriginalMethod runs
 * TreasureOpen, which checks the GetFlag requirement first. Weapon and Guard need an exact
 * equipment match, Flag and Level need a minimum, and Gold and HeroPoint open a consume prompt.
 * Its confirm callback grants the loot and its cancel callback starts a short wait.
 * GetTreasureItem rolls each item against its rate, grants the items and any bonus, and builds one
 * message. It then records the chest as opened, swaps the animation, plays the sound, removes the
 * minimap icon and autosaves.
 */
using UnityEngine;
using System.Collections.Generic;
using UserLibrary;
using CreativeSpore.RpgMapEditor;
using AUDIO;

public class TreasureController : NonPlayerController {
    /// <summary>
    /// Requirement checked before the chest opens; None skips every check.
    /// </summary>
    enum eTreasureGetFlag {
        None,
        Flag,
        Gold,
        Level,
        Weapon,
        Guard,
        HeroPoint,
    }

    /// <summary>
    /// Bonus granted along with the items; Normal grants no bonus.
    /// </summary>
    enum eTreaureType {
        Normal,
        Gold,
        Exp,
        HeroPoint,
    }

    #region show members
    /// <summary>
    /// Key under which OriginalGameData stores whether this chest has been opened.
    /// </summary>
    [Header("----- Treasure Settings -----"), SerializeField]
    int TreasureID = -1;
    [SerializeField]
    bool IsOpen;

    [Header("----- Anim -----")]
    [SerializeField]
    string NormalAnimData = string.Empty;
    [SerializeField]
    string OpenAnimData = string.Empty;
    [SerializeField]
    int NormalAnimIndex;
    [SerializeField]
    int OpenAnimIndex;

    [Header("----- SE -----")]
    [SerializeField]
    int SeID = -1;

    [Header("----- Show -----")]
    [SerializeField]
    int ShowFlag;
    [SerializeField, Range(0, 100)]
    int ShowRate = 100;
    #endregion

    #region item members
    /// <summary>
    /// ItemID, ItemLength and ItemRate are parallel arrays read by index; CreateTreasure sizes all
    /// three from the ID count.
    /// </summary>
    [Header("----- Item -----")]
    [SerializeField]
    int[] ItemID;
    [SerializeField]
    int[] ItemLength;
    [SerializeField]
    int[] ItemRate;
    #endregion

    #region treasure
    [Header("----- Other Treasure -----")]
    [SerializeField]
    eTreaureType TreasureType;
    [SerializeField]
    int TreasureValue;
    #endregion

    #region get flag members
    [Header("----- Get Flag -----")]
    [SerializeField]
    eTreasureGetFlag GetFlag;
    [SerializeField]
    int GetFlagValue;
    #endregion

    #region wait members
    /// <summary>
    /// Seconds after a cancelled consume prompt during which IsCheckOpenTreasure still reports
    /// true.
    /// </summary>
    [Header("----- Wait Setting -----"), SerializeField]
    float CanselAfterWaitTime = .05f;
    bool IsWait;
    float CanselAfterWaitEnd;
    #endregion

    /// <summary>
    /// Sentinel in the length or rate list that fills every entry with a default value.
    /// </summary>
    const int ITEM_ALL_SET = -99;
    /// <summary>
    /// Prefixes substituted into locale text 145 for the bonus line.
    /// </summary>
    const string GET_ITEM_TEXT_GOLD = "GOLD + ";
    const string GET_ITEM_TEXT_EXP = "EXP + ";
    const string GET_ITEM_TEXT_HERO = "★ + ";

    protected override void Awake() {
        base.Awake();

        NpcKind = eNpcKind.Treasure;
    }

    protected override void Start() {
        base.Start();
    }

    /// <summary>
    /// Reads the fields in a fixed order, two bytes each, cast to short so that -1 can end a list.
    /// </summary>
    public void CreateTreasure(int _id, GEvent _evt) {
        TreasureID = _id;
        // The open state must be loaded before SetAnimation chooses which animation to show.
        IsOpen = OriginalGameData.Instance.GetTreasure(TreasureID);

        List<int> list = new List<int>();

        NormalAnimIndex = (short)_evt.ReadEvent(2);
        OpenAnimIndex = (short)_evt.ReadEvent(2);
        SeID = (short)_evt.ReadEvent(2);
        ShowFlag = (short)_evt.ReadEvent(2);
        ShowRate = (short)_evt.ReadEvent(2);

        list.Clear();
        while (true) {
            // Item IDs are read until -1, and their count sets the size of all three item arrays.
            int id = (short)_evt.ReadEvent(2);
            if (id == -1) { break; }
            list.Add(id);
        }
        ItemID = new int[list.Count];
        ItemLength = new int[list.Count];
        ItemRate = new int[list.Count];
        list.CopyTo(ItemID, 0);
        int idx = 0;
        while (true) {
            int len = (short)_evt.ReadEvent(2);
            if (len == -1) { break; }
            // The sentinel sets every length to 1 without advancing idx, so later values overwrite
            // from index 0. For example, "-99, 3, -1" with two items gives [3, 1].
            if (len == ITEM_ALL_SET) {
                for (int i = 0; i < list.Count; i++) {
                    ItemLength[i] = 1;
                }
                continue;
            }
            ItemLength[idx] = len;
            ++idx;
        }
        idx = 0;
        while (true) {
            int r = (short)_evt.ReadEvent(2);
            if (r == -1) { break; }
            // A rate of 100 always passes, because Random.Range(0, 100) on ints returns 0 to 99.
            if (r == ITEM_ALL_SET) {
                for (int i = 0; i < list.Count; i++) {
                    ItemRate[i] = 100;
                }
                continue;
            }
            ItemRate[idx] = r;
            ++idx;
        }

        TreasureType = (eTreaureType)(short)_evt.ReadEvent(2);
        TreasureValue = (short)_evt.ReadEvent(2);

        GetFlag = (eTreasureGetFlag)(short)_evt.ReadEvent(2);
        GetFlagValue = (short)_evt.ReadEvent(2);

        // This value is skipped so the two strings after it are read from the right position.
        _evt.ReadEvent(2);  // dummy

        NormalAnimData = _evt.ReadEventString();
        OpenAnimData = _evt.ReadEventString();
        // SetAnimation must run after both animation names and indexes have been read.
        SetAnimation();

        CheckShow(_evt);
    }

    /// <summary>
    /// The chest stays visible if ShowFlag is set. Otherwise it stays visible when a 0–99 roll is
    /// at most ShowRate, so a rate of 0 still shows it 1 time in 100.
    /// </summary>
    void CheckShow(GEvent _evt) {
        if (_evt.CheckFlag(ShowFlag)) { return; }
        if (Random.Range(0, 100) <= ShowRate) { return; }
        gameObject.SetActive(false);
        return;
    }

    void SetAnimation() {
        string path = "CharaAnime/" + (IsOpen ? OpenAnimData : NormalAnimData);
        var anime = gameObject.GetComponent<DirectionalAnimation>();
        anime.DirectionalAnimController = Resources.Load<DirectionalAnimationController>(path) as DirectionalAnimationController;
        anime.AnimIndex = IsOpen ? OpenAnimIndex : NormalAnimIndex;
        anime.AnimDirection = eAnimDir.Down;
    }

    /// <summary>
    /// Returns true for a hidden chest, for an opened chest, and during the wait after a cancelled
    /// prompt. The wait is only cleared here, once it has passed.
    /// </summary>
    public override bool IsCheckOpenTreasure() {
        if (!gameObject.activeSelf) { return true; }
        if (IsWait) {
            if (CanselAfterWaitEnd > Time.time) {
                return true;
            } else {
                IsWait = false;
            }
        }
        return (IsOpen);
    }

    void ShowSystemMessage(string _text) {
        SingletonMonoBehaviour<GEvent>.Instance.SetSystemMessage(false, _text, true, 0.3f, 0, -1);
    }

    public override void OriginalMethod()
    {
        TreasureOpen();
    }

    void TreasureOpen() {
        OriginalGameData orgData = OriginalGameData.Instance;
        GEvent evt = GEvent.Instance;

        // With no requirement, control jumps straight to granting the loot.
        switch (GetFlag) {
            case eTreasureGetFlag.None: goto NEXT;
        }

        {
            // col holds the required value. readID is set only for the two consume-prompt cases.
            int now = 0, col = GetFlagValue, readID = 0;
            switch (GetFlag) {
                // The flag becomes 0 or 1 and col becomes 1, so the default branch requires the
                // flag to be set.
                case eTreasureGetFlag.Flag: now = GEvent.Instance.CheckFlag(col) ? 1 : 0; col = 1; break;
                case eTreasureGetFlag.Gold: now = orgData.UserGold; readID = 29; break;
                // Level and equipment checks use only party member index 0.
                case eTreasureGetFlag.Level: now = orgData.GetLevel(0); break;
                case eTreasureGetFlag.Weapon: now = orgData.GetEquipATID(0); break;
                case eTreasureGetFlag.Guard: now = orgData.GetEquipDFID(0); break;
                case eTreasureGetFlag.HeroPoint: now = orgData.HeroPoint; readID = 31; break;
            }

            switch (GetFlag) {
                case eTreasureGetFlag.Weapon:
                case eTreasureGetFlag.Guard:
                    // Equipment must match GetFlagValue exactly, not just reach it.
                    if (now != col) {
                        ShowSystemMessage(LocaleTextNames.GetLocaleText(144));
                        return;
                    }
                    break;

                case eTreasureGetFlag.Gold:
                case eTreasureGetFlag.HeroPoint:
                    // Nothing is granted here. Confirming calls GetTreasureItem later, and
                    // cancelling calls SetWait.
                    SingletonMonoBehaviour<GEvent>.Instance.SetConsumeUI(false, 0, col, readID,
                        () => {GetTreasureItem();},
                        () => {SetWait();});
                    return;

                default:
                    // This covers Flag and Level. For example, GetFlagValue 10 with level 9 shows
                    // text 144 and leaves the chest closed.
                    if (now < col) {
                        ShowSystemMessage(LocaleTextNames.GetLocaleText(144));
                        return;
                    }
                    break;
            }
        }
        NEXT:

        GetTreasureItem();
    }

    void GetTreasureItem() {
        OriginalGameData orgData = OriginalGameData.Instance;
        GEvent evt = GEvent.Instance;

        int max = ItemID.Length;
        var getItemID = new List<int>();
        var getItemLen = new List<int>();
        for (int i = 0; i < max; i++) {
            // The item is skipped unless a 0–99 roll is below its rate, so a rate of 30 grants it
            // 30% of the time.
            if (Random.Range(0, 100) >= ItemRate[i]) {continue;}
            getItemID.Add(ItemID[i]);
            getItemLen.Add(ItemLength[i]);

            orgData.AddItem(ItemID[i], ItemLength[i]);
        }

        bool isTreasure = true;
        switch (TreasureType) {
            case eTreaureType.Normal: isTreasure = false; break;
            case eTreaureType.Gold: orgData.UserGold += TreasureValue; break;
            case eTreaureType.Exp: {
                // Each of the four party slots gets the experience, and slots holding -1 are
                // skipped.
                for (int i = 0; i < 4; i++) {
                    if (orgData.dataParty[i] == -1) { continue; }
                    orgData.AddExp(orgData.dataParty[i], TreasureValue);
                }
            }break;
            case eTreaureType.HeroPoint: {
                orgData.HeroPoint += TreasureValue;
                // Hero points are capped at 30 after the bonus is added.
                if (orgData.HeroPoint > 30) {
                    orgData.HeroPoint = 30;
                }
            }break;
        }

        string text = string.Empty;
        // Template 145 gets one line per granted item, with the item name from itemStr and its
        // count.
        string temp = LocaleTextNames.GetLocaleText(145);
        max = getItemID.Count;
        for (int i = 0; i < max; i++) {
            if (i > 0) { text += "\n";}
            text += temp.Replace("【GOLD or EXP or ★】", orgData.itemStr[getItemID[i], 0])
                .Replace("【数値】", getItemLen[i].ToString());
        }
        if (isTreasure) {
            string treasureText = string.Empty;
            switch (TreasureType) {
                case eTreaureType.Gold: treasureText = GET_ITEM_TEXT_GOLD; break;
                case eTreaureType.Exp: treasureText = GET_ITEM_TEXT_EXP; break;
                case eTreaureType.HeroPoint: treasureText = GET_ITEM_TEXT_HERO; break;
            }
            if (!string.IsNullOrEmpty(treasureText)) {
                if (!string.IsNullOrEmpty(text)) { text += "\n"; }
                text += temp.Replace("【GOLD or EXP or ★】", treasureText)
                    .Replace("【数値】", TreasureValue.ToString());
            }
        }
        // When no item passed its roll and there is no bonus, text 146 replaces the empty message.
        if (max == 0 && !isTreasure) { text = LocaleTextNames.GetLocaleText(146); }
        ShowSystemMessage(text);

        // The chest is recorded as opened before SetAnimation, so the open animation is the one
        // loaded.
        IsOpen = true;
        orgData.SetTreasureOn(TreasureID);
        SetAnimation();
        // SeID is cast to eSeName to get the sound name.
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySe(((eSeName)SeID).GetName(), 0f);
        SingletonMonoBehaviour<SceneManager>.Instance.GetScene<FieldScene>(UserScene.eSceneKind.Field).MinimapCtrl.DestroyMinimapIcon(transform);
        orgData.ProcAutoSave(5, 1, 11, true);
    }

    /// <summary>
    /// Starts the window that IsCheckOpenTreasure checks against Time.time.
    /// </summary>
    void SetWait() {
        IsWait = true;
        CanselAfterWaitEnd = Time.time + CanselAfterWaitTime;
    }

    /// <summary>
    /// True only for chests whose requirement is HeroPoint.
    /// </summary>
    public override bool IsCheckTreasureHero() {
        return (GetFlag == eTreasureGetFlag.HeroPoint);
    }
}
