/*
 * Asset holding sound settings: mute flags, an SE channel count of 1..20, volumes and fade speeds
 * in 0..1, and load counts in 0..100.
 */
using UnityEngine;

public class AudioObjectSC : ScriptableObject
{
	[Header("VolumeSettings")]
	[Space]
	[SerializeField] public bool isBgmMute;
	[SerializeField] public bool isSeMute;


	[Header("ChannelSettings")]
	[Space]
	[SerializeField, Range(1, 20)] public int seChannelCount = 10;
	[SerializeField, Range(0, 1)] public float bgmVolume = 1;
	[SerializeField, Range(0, 1)] public float seVolume = 1;


	[Header("FadeSettings")]
	[Space]
	[SerializeField] public bool isFadeIn = true;
	[SerializeField, Range(0, 1)] public float fadeInSpeed = 0.5f;
	[SerializeField] public bool isFadeOut = true;
	[SerializeField, Range(0, 1)] public float fadeOutSpeedNow = 0.5f;
	[SerializeField, Range(0, 1)] public float fadeOutSpeedOld = 0.9f;


	[Header("LoadSettings")]
	[Space]
	[SerializeField, Range(0, 100)] public int loadBgmMaxCount = 1;
	[SerializeField, Range(0, 100)] public int loadSeMaxCount = 1;
}
