/*
 * Wraps one reusable StringBuilder with string-style methods. Set, Append and Replace change the
 * buffer in place. IndexOf, LastIndexOf, EndsWith and Equals each build the full string first and
 * then search it.
 */
using System.Text;

/// <summary>
/// 文字列の連結・置換をバッファ上で行う（string の生成を減らす）.
/// </summary>
public class FastString
{
	private StringBuilder m_builder;

	public FastString(int _capacity)
	{
		m_builder = new StringBuilder(_capacity);
	}

	public void Set(string _str)
	{
		m_builder.Clear();
		m_builder.Append(_str);
	}

	public void Set(FastString _str)
	{
		Set(_str.ToString());
	}

	public void Append(string _str)
	{
		m_builder.Append(_str);
	}

	public void Append(FastString _str)
	{
		// Appends the other buffer's contents directly, without building a string first.
		m_builder.Append(_str.m_builder);
	}

	public void Clear()
	{
		m_builder.Clear();
	}

	public void Replace(string _old, string _new)
	{
		m_builder.Replace(_old, _new);
	}

	public int Length()
	{
		return m_builder.Length;
	}

	public string Substring(int _start, int _length)
	{
		// Copies only the requested range; a range outside the buffer throws
		// ArgumentOutOfRangeException.
		return m_builder.ToString(_start, _length);
	}

	public int IndexOf(string _str)
	{
		// Uses ordinal comparison, so culture rules do not apply; returns -1 when the text is not
		// found.
		return ToString().IndexOf(_str, System.StringComparison.Ordinal);
	}

	public int IndexOf(string _str, int _start)
	{
		return ToString().IndexOf(_str, _start, System.StringComparison.Ordinal);
	}

	public int LastIndexOf(string _str, int _start)
	{
		// Searches backward, starting at _start.
		return ToString().LastIndexOf(_str, _start, System.StringComparison.Ordinal);
	}

	public bool EndsWith(string _str)
	{
		return ToString().EndsWith(_str, System.StringComparison.Ordinal);
	}

	public bool Equals(string _str)
	{
		// This is a separate overload for string, not an override of object.Equals.
		return ToString() == _str;
	}

	public override string ToString()
	{
		return m_builder.ToString();
	}
}
