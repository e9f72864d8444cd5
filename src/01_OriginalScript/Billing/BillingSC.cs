/*
 * ScriptableObject asset holding a single isEnable flag, true by default.
 */
using UnityEngine;

public class BillingSC : ScriptableObject
{

	///課金システムの有無
	[SerializeField]
	public bool isEnable = true;
}
