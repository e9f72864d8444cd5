/*
 * ScriptableObject asset holding a single isEnable flag, true by default.
 */
using UnityEngine;

public class FbAnalyticsSC : ScriptableObject
{
	///FbAnalyticsシステムの有無
	[SerializeField]
	public bool isEnable = true;
}
