/*
 * Maps each key to a list of values. Add creates the list for a key on its first value and keeps
 * duplicate values. Reading this[key] for a missing key still throws, as Dictionary does.
 */
using System.Collections.Generic;

/// <summary>
/// 一つのキーに複数の値を持つ Dictionary.
/// this[key] でそのキーの値のリストを返す。
/// </summary>
public class MultiDictionary<TKey, TValue> : Dictionary<TKey, List<TValue>>
{
	public void Add(TKey _key, TValue _value)
	{
		List<TValue> m_list;
		// The first value for a key creates and registers its list; later values are appended to
		// that same list.
		if (!TryGetValue(_key, out m_list)) {
			m_list = new List<TValue>();
			base.Add(_key, m_list);
		}
		m_list.Add(_value);
	}

	public void AddRange(TKey _key, IEnumerable<TValue> _values)
	{
		foreach (TValue _value in _values) {
			Add(_key, _value);
		}
	}

	/// <summary>キーの値の数（キーが無ければ 0）</summary>
	public int GetValuesCount(TKey _key)
	{
		List<TValue> m_list;
		return TryGetValue(_key, out m_list) ? m_list.Count : 0;
	}

	public bool RemoveKey(TKey _key)
	{
		return Remove(_key);
	}
}
