/*
 * ScriptableObject asset holding a single isEnable flag, true by default.
 */
using UnityEngine;

public class FbMessageSC : ScriptableObject
{
	///FbMessageシステムの有無
	[SerializeField]
	public bool isEnable = true;
}
