/*
 * Holds a texture with its buffer, IDs, sizes and name.
 */
using UnityEngine;

public class HpLib_Image
{
	public Texture2D bg;

	public int bmpID;

	public byte[] bmpBuffer;

	public int texID;

	public int width;

	public int height;

	public int texWidth;

	public int texHeight;

	public string myName;

	public int listNumber;

	private void Start()
	{
	}

	public void release()
	{
		if (bg != null)
		{
			bg = null;
		}
	}

	/// <summary>
	/// Doubles 16 up to the first power of two not below baseSize, capped at 2048: 100 gives 128.
	/// </summary>
	private int getTexSize(int baseSize)
	{
		int num = 16;
		while (num < baseSize && num < 2048)
		{
			num <<= 1;
		}
		return num;
	}
}
