/*
 * Stores battle setups keyed by table number: enemies, background, music, sound, boss flag, battle
 * event file and name, two steal slots and five enemy actions. CreateEncountTable fills the list
 * from a GEvent stream, and GetTableData looks up one table by its number. LoadImage, run after
 * loading, requests only the enemy and background images those tables use.
 */
using System.Collections.Generic;
using UnityEngine;
using UserLibrary;
using OriginalTextureHedaer;

/// <summary>
/// エンカウントテーブル（戦闘の敵編成・背景・ＢＧＭ・盗めるアイテム）
/// エンカウントすると OriginalGameData.SetTableData で戦闘に渡される
/// </summary>
public class EncountTable : MonoBehaviour
{
    /// <summary>
    /// The three action arrays and the read loop both use this size, so every table reads exactly
    /// this many action triples.
    /// </summary>
    public const int ENEMY_ACTION_MAX = 5;

    [System.Serializable]
    public class TableData
    {
        public int ID = -1;
        public int Pattrn;
        public int Element;
        public int Scale = 100;
        public int DrawPattrn;
        public int BackGroundID;
        public int BgmID = -1;
        public int SeID = -1;
        public bool IsBoss;
        public string FileName = string.Empty;      // 戦闘イベントのファイル
        public string EvName = string.Empty;        // 戦闘イベント名
        public int StealItemID_0 = -1;
        public int StealItemCount_0;
        public int StealItemRate_0;
        public int StealItemID_1 = -1;
        public int StealItemCount_1;
        public int StealItemRate_1;
        public List<int> EnemyID = new List<int>();
        /// <summary>
        /// EnemyAction, EnemySkillID and EnemySkillUse are parallel: slot i of each array describes
        /// one action.
        /// </summary>
        public int[] EnemyAction = new int[ENEMY_ACTION_MAX];
        public int[] EnemySkillID = new int[ENEMY_ACTION_MAX];
        public int[] EnemySkillUse = new int[ENEMY_ACTION_MAX];
    }

    [SerializeField]
    private List<TableData> tableList = new List<TableData>();

    /// <summary>
    /// イベントデータ（7009）から読み込む
    /// 数, { 番号(-1で終了), パターン, 属性, 拡大率, 描画パターン, 背景, BGM, SE, ボスか(bool), イベントファイル(文字列), イベント名(文字列),
    ///       盗む0 {アイテム, 数, 率}, 盗む1 {アイテム, 数, 率}, 敵番号…, -1, 行動 {種類, 技, 使う敵}×5 }…
    /// </summary>
    public void CreateEncountTable(GEvent _evt)
    {
        // Each two-byte read is cast to short so that -1 markers arrive signed, and the reads
        // below must match the stream layout field by field.
        int m_num = (short)_evt.ReadEvent(2);       // テーブル数
        tableList.Clear();
        while (true)
        {
            // A table number of -1 ends the whole list.
            int m_id = (short)_evt.ReadEvent(2);    // テーブル番号
            if (m_id == -1)
            {
                break;
            }

            var m_data = new TableData();
            m_data.ID = m_id;
            m_data.Pattrn = (short)_evt.ReadEvent(2);
            m_data.Element = (short)_evt.ReadEvent(2);
            m_data.Scale = (short)_evt.ReadEvent(2);
            m_data.DrawPattrn = (short)_evt.ReadEvent(2);
            m_data.BackGroundID = (short)_evt.ReadEvent(2);
            m_data.BgmID = (short)_evt.ReadEvent(2);
            m_data.SeID = (short)_evt.ReadEvent(2);
            // The flag and the two strings use their own readers instead of the two-byte read.
            m_data.IsBoss = _evt.GetReadEventBool();
            m_data.FileName = _evt.ReadEventString();
            m_data.EvName = _evt.ReadEventString();
            m_data.StealItemID_0 = (short)_evt.ReadEvent(2);
            m_data.StealItemCount_0 = (short)_evt.ReadEvent(2);
            m_data.StealItemRate_0 = (short)_evt.ReadEvent(2);
            m_data.StealItemID_1 = (short)_evt.ReadEvent(2);
            m_data.StealItemCount_1 = (short)_evt.ReadEvent(2);
            m_data.StealItemRate_1 = (short)_evt.ReadEvent(2);
            while (true)
            {
                // Enemy numbers run until -1, so a table can hold any number of enemies, including
                // none.
                int m_enemy = (short)_evt.ReadEvent(2);
                if (m_enemy == -1)
                {
                    break;
                }
                m_data.EnemyID.Add(m_enemy);
            }
            // Exactly ENEMY_ACTION_MAX triples follow the enemy list, with no end marker.
            for (int i = 0; i < ENEMY_ACTION_MAX; i++)
            {
                m_data.EnemyAction[i] = (short)_evt.ReadEvent(2);
                m_data.EnemySkillID[i] = (short)_evt.ReadEvent(2);
                m_data.EnemySkillUse[i] = (short)_evt.ReadEvent(2);
            }
            tableList.Add(m_data);
        }
    }

    public TableData GetTableData(int _id)
    {
        // Returns the first table with that number, or null when none matches.
        return tableList.Find(n => n.ID == _id);
    }

    /// <summary>
    /// テーブルに出てくる敵と戦闘背景の画像だけを読み込む
    /// </summary>
    public void LoadImage()
    {
        OriginalGameData m_dt = SingletonMonoBehaviour<OriginalGameData>.Instance;
        var m_enemy = new List<int>();
        var m_bg = new List<int>();
        foreach (TableData n in tableList)
        {
            foreach (int m_id in n.EnemyID)
            {
                // Each enemy is turned into an image number through enemyData. Both lists skip
                // repeats, so an enemy or background shared by two tables is requested once.
                int m_img = m_dt.enemyData[m_id, 29];
                if (!m_enemy.Contains(m_img)) m_enemy.Add(m_img);
            }
            if (!m_bg.Contains(n.BackGroundID)) m_bg.Add(n.BackGroundID);
        }
        OriginalTexture m_ot = SingletonMonoBehaviour<OriginalTexture>.Instance;
        // CreateEncountTable must run first; with an empty tableList, both requests get empty
        // lists.
        m_ot.LoadResourceImageData(OTH.IMG_KIND_ENEMY, m_enemy);
        m_ot.LoadResourceImageData(OTH.IMG_KIND_BT_BG, m_bg);
    }
}
