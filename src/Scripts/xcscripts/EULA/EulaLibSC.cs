/*
 * ScriptableObject asset holding a single isEnable flag, true by default.
 */
using UnityEngine;

public class EulaLibSC : ScriptableObject
{
	///EULAシステムの有無
	[SerializeField]
	public bool isEnable = true;
}
