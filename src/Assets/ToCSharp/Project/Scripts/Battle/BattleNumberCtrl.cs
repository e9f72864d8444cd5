/*
 * Holds tuning values for animating a battle number and maps each eBattleNumberKind to a motion
 * slot and a digit count. GetMotionIndex returns 0 for Default and any unlisted kind, and 1 for
 * Miss.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class BattleNumberMotionCtrl
{
	[SerializeField] public float PlayTime;

	[SerializeField] public float MoveXDiff;
	[SerializeField] public AnimationCurve MoveXCurve;
	[SerializeField] public float MoveYDiff;
	[SerializeField] public AnimationCurve MoveYCurve;
	[SerializeField] public float MarginX;

	[SerializeField] public bool IsAlphaUse;
	[SerializeField] public AnimationCurve AlphaCurve;

	[SerializeField] public float SizeWidth;
	[SerializeField] public float SizeHeight;
	[SerializeField] public bool IsScaleUse;
	[SerializeField] public AnimationCurve ScaleXCurve;
	[SerializeField] public AnimationCurve ScaleYCurve;
}

public static class eBattleNumberKindeExtension
{
	/// <summary>
	/// Unlisted kinds fall back to slot 0, the same slot as Default.
	/// </summary>
	public static int GetMotionIndex( this eBattleNumberKind _e )
	{
		switch( _e )
		{
			case eBattleNumberKind.Default:		return 0;
			case eBattleNumberKind.Miss:		return 1;
		}
		return 0;
	}
	
	
	/// <summary>
	/// Miss gives 1; Default and any unlisted kind give -1.
	/// </summary>
	public static int GetDigitCount( this eBattleNumberKind _e )
	{
		switch( _e )
		{
			case eBattleNumberKind.Default:		return -1;
			case eBattleNumberKind.Miss:		return 1;
		}
		return -1;
	}
}
