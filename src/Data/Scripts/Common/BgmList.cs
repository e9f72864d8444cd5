/*
 * Singleton component exposing two Inspector-set BGM names, a result jingle and a title track,
 * both none by default, through read-write properties.
 */
using UnityEngine;

public class BgmList : SingletonMonoBehaviour<BgmList>
{

	[SerializeField] AUDIO.eBgmName resultJingle = AUDIO.eBgmName.none;
	public AUDIO.eBgmName ResultJingle
	{
		get { return resultJingle; }
		set { resultJingle = value; }
	}

	[SerializeField] AUDIO.eBgmName titleBgm = AUDIO.eBgmName.none;
	public AUDIO.eBgmName TitleBgm
	{
		get { return titleBgm; }
		set { titleBgm = value; }
	}
	private void Awake()
	{
		CheckInstance();
	}
}
