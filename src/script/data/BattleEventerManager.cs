/*
 * Holds the battle events read from an event script. At each timing the battle reports, it
 * registers at most one of them with GEvent for playing. CheckEventer asks each entry in list
 * order through BattleEventerData.CheckEventer, which tests timing, flags and game data, registers
 * the event and counts down its plays. Entries whose plays run out are dropped.
 */
using System.Collections.Generic;
using UnityEngine;
using UserLibrary;

/// <summary>
/// 戦闘イベントの管理
/// 戦闘開始のイベントで作られた戦闘イベント(6007)を持ち、戦闘の各タイミングで再生するかどうかを判定する
/// タイミング　0 : プレイヤーのターン開始　1 : プレイヤーの行動後　2 : 敵のターン開始
/// </summary>
public class BattleEventerManager : SingletonMonoBehaviour<BattleEventerManager>
{
    private List<BattleEventerData> EventerList = new List<BattleEventerData>();

    /// <summary>
    /// 直前に判定したタイミング
    /// </summary>
    private int PrevTiming = -1;

    /// <summary>
    /// 戦闘開始時の初期化
    /// </summary>
    public void Init()
    {
        this.EventerList.Clear();
        this.PrevTiming = -1;
    }

    /// <summary>
    /// 戦闘イベントの情報をイベントから読み込んでリストに加える
    /// </summary>
    /// <param name="_evt">データを参照するイベントクラス</param>
    public void ListCreate(GEvent _evt)
    {
        // This value is read only to move past the count; the loop below stops at an event number
        // of -1 instead.
        int m_num = (short)_evt.ReadEvent(2);   // 戦闘イベント数
        var m_flagClass = new List<int>();      // フラグの条件
        while (true)
        {
            // The short cast keeps the low 16 bits as signed, so a stored 0xFFFF reads as -1, the
            // end marker.
            int m_eventNum = (short)_evt.ReadEvent(2);      // 戦闘イベントの番号
            if (m_eventNum == -1)
            {
                break;
            }

            var m_data = new BattleEventerData();
            m_data.SceneKind = UserScene.eSceneKind.Battle;
            m_data.EventFileName = _evt.ReadEventString();  // 参照するイベントファイル
            m_data.PlayEventName = _evt.ReadEventString();  // 参照するイベント
            m_data.Timing = (short)_evt.ReadEvent(2);       // 判定するタイミング
            m_data.DeleteCount = (short)_evt.ReadEvent(2);  // 再生する回数（-1 : 無制限）
            m_data.IsRect = false;

            m_data.IsFlag = _evt.GetReadEventBool();        // フラグで判定する場合
            if (m_data.IsFlag)
            {
                int m_flag = (short)_evt.ReadEvent(2);      // 0 : And　1 : Or
                m_flagClass.Clear();
                while (true)
                {
                    int m_tmpNum = (short)_evt.ReadEvent(2);
                    // Flag numbers run until a 0, so 0 only ends the list and cannot be a flag.
                    if (m_tmpNum == 0)
                    {
                        break;
                    }
                    m_flagClass.Add(m_tmpNum);
                }
                m_data.SetFlagClass(m_flag, m_flagClass);
            }

            m_data.IsGameData = _evt.GetReadEventBool();    // ゲームデータで判定する場合
            if (m_data.IsGameData)
            {
                m_data.GameDataSetting.TargetA = (short)_evt.ReadEvent(2);
                m_data.GameDataSetting.DataA = (short)_evt.ReadEvent(2);
                m_data.GameDataSetting.NumA = (short)_evt.ReadEvent(2);
                m_data.GameDataSetting.TypeB = (short)_evt.ReadEvent(2);
                // Both B values are always read to keep the reader in step with the data; TRIGGER
                // keeps the second and any other type the first.
                int m_dataB1 = (short)_evt.ReadEvent(2);
                int m_dataB2 = (short)_evt.ReadEvent(2);
                if (m_data.GameDataSetting.TypeB == (int)OriginalGameData.eGameDataCheck.TRIGGER)
                {
                    m_data.GameDataSetting.DataB = m_dataB2;
                }
                else
                {
                    m_data.GameDataSetting.DataB = m_dataB1;
                }
                m_data.GameDataSetting.DataC = (short)_evt.ReadEvent(2);
            }

            this.EventerList.Add(m_data);
        }
    }

    /// <summary>
    /// 指定したタイミングで再生する戦闘イベントがあれば、ひとつ再生の登録をする
    /// 同じタイミングの判定が続く間は、再生したイベントをもう一度再生しない
    /// </summary>
    /// <param name="_timing">タイミング</param>
    /// <returns>再生の登録をした場合は true</returns>
    public bool CheckEventer(int _timing)
    {
        // A new timing clears every IsPlayed, so an entry plays at most once while the same timing
        // repeats. For timings 0, 0, 1, 0, a timing-0 entry can play at the first and last check
        // but not the second.
        if (this.PrevTiming != _timing)
        {
            this.PrevTiming = _timing;
            foreach (BattleEventerData m_data in this.EventerList)
            {
                m_data.IsPlayed = false;
            }
        }

        int m_num = this.EventerList.Count;
        for (int i = 0; i < m_num; i++)
        {
            bool m_isDelete = false;
            if (!this.EventerList[i].CheckEventer(_timing, ref m_isDelete))
            {
                continue;
            }
            if (m_isDelete)
            {
                // Removing at i is safe because the method returns right after, before any shifted
                // index is used.
                this.EventerList.RemoveAt(i);
            }
            return true;
        }
        return false;
    }
}

/// <summary>
/// 戦闘イベントのデータ
/// </summary>
[System.Serializable]
public class BattleEventerData : EventerData
{
    /// <summary>
    /// 判定するタイミング
    /// </summary>
    public int Timing { get; set; }

    /// <summary>
    /// 今のタイミングで再生済みかどうか
    /// </summary>
    public bool IsPlayed { get; set; }

    public bool CheckEventer(int _timing, ref bool _isDelete)
    {
        if (this.IsPlayed || this.Timing != _timing)
        {
            return false;
        }
        // RunGameDataEventer runs only when the earlier checks pass, since && stops at the first
        // failure.
        if (this.IsFlag && !this.FlagSetting.IsFlagCheck(SingletonMonoBehaviour<GEvent>.Instance))
        {
            return false;
        }
        if (this.IsGameData && !this.RunGameDataEventer())
        {
            return false;
        }

        this.IsPlayed = true;
        SingletonMonoBehaviour<GEvent>.Instance.SetEventer(this.EventFileName, this.PlayEventName, this.SceneKind);
        // A DeleteCount of -1 plays without limit. A count of 2 drops to 1, then to 0, and is
        // removed. A stored 0 drops to -1 and is removed after its first play.
        if (this.DeleteCount != -1)
        {
            this.DeleteCount--;
            if (this.DeleteCount <= 0)
            {
                _isDelete = true;
            }
        }
        return true;
    }
}
