/*
 * Holds one map area's random-encounter settings, loaded from a GEvent stream by
 * CreateEncountData: a tile rectangle, a per-step rate, and table numbers with weights. Callers
 * test a tile with IsCheckArea, roll against Rate, then pick a table with GetTableID.
 */
using System.Collections.Generic;
using UnityEngine;
using UserLibrary;

/// <summary>
/// エンカウント設定
/// マップの範囲ごとのエンカウント率と、出現するエンカウントテーブル（重み付き）
/// </summary>
public class EncountData : MonoBehaviour
{
    [SerializeField]
    private int encountID = -1;                         // エンカウント番号
    [SerializeField]
    private int areaX, areaY, areaW, areaH;             // エンカウントする範囲（マス）
    [SerializeField, Range(0, 100)]
    private int rate;                                   // １マス歩くごとのエンカウント率（％）
    [SerializeField]
    private List<int> tableID = new List<int>();        // 出現するテーブル番号
    [SerializeField]
    private List<int> tableRate = new List<int>();      // 出現するテーブルの重み

    public int Rate { get { return rate; } }

    /// <summary>
    /// イベントデータから読み込む（マップ番号の後から、終わりの -999 まで）
    /// x, y, w, h, 率(%), { テーブル番号, 重み }…, -999
    /// </summary>
    public void CreateEncountData(int _id, GEvent _evt)
    {
        encountID = _id;
        // Each two-byte read is cast to short so that negative markers such as -999 come out
        // signed, and the reads must follow the stream order.
        areaX = (short)_evt.ReadEvent(2);
        areaY = (short)_evt.ReadEvent(2);
        areaW = (short)_evt.ReadEvent(2);
        areaH = (short)_evt.ReadEvent(2);
        rate = (short)_evt.ReadEvent(2);

        tableID.Clear();
        tableRate.Clear();
        while (true)
        {
            int m_id = (short)_evt.ReadEvent(2);
            if (m_id == -999)
            {
                break;
            }
            // Both lists grow together, so index i of tableID matches index i of tableRate.
            tableID.Add(m_id);
            tableRate.Add((short)_evt.ReadEvent(2));
        }
    }

    public bool IsCheckArea(int _x, int _y)
    {
        // The range is half-open: with areaX 3 and areaW 4, columns 3 to 6 match and column 7 does
        // not.
        return areaX <= _x && _x < areaX + areaW && areaY <= _y && _y < areaY + areaH;
    }

    /// <summary>
    /// 重みに応じてテーブル番号を選ぶ
    /// </summary>
    public int GetTableID()
    {
        int m_sum = 0;
        foreach (int n in tableRate)
        {
            m_sum += n;
        }
        // With weights {30, 70} the sum is 100. A roll of 45 drops to 15 after the first entry and
        // below zero at the second, so the second table is chosen.
        int m_rand = Random.Range(0, m_sum);
        for (int i = 0; i < tableID.Count; i++)
        {
            m_rand -= tableRate[i];
            if (m_rand < 0)
            {
                return tableID[i];
            }
        }
        // This is reached when the list is empty or every weight is zero.
        return -1;
    }
}
