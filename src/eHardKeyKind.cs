/*
 * Defines virtual input keys and maps each key to an input name, telling whether it is read as an
 * axis and which sign of that axis it stands for. Buttons map to their own enum name, while each
 * opposing pair of directions shares one axis name and differs only by sign.
 */
using UnityEngine;

/// <summary>
/// バーチャルキーの定数。
/// </summary>
public enum eHardKeyKind
{
    A,
    B,
    X,
    Y,
    R,
    R2,
    L,
    L2,
    Start,
    Up,
    Down,
    Right,
    Left,
    L_AxisU,
    L_AxisD,
    L_AxisR,
    L_AxisL,
    AnyKey,
}


/// <summary>
/// バーチャルキーの拡張メソッド。
/// </summary>
public static class eHardKeyKindExtension
{
    /// <summary>
    /// 指定した KeyCode に対応した string を返します。
    /// </summary>
    public static string GetName(this eHardKeyKind _e)
    {
        // Button keys return their enum name, for example B gives "B". AnyKey has no case and
        // falls through to an empty string.
        switch (_e)
        {
            case eHardKeyKind.A:
            case eHardKeyKind.B:
            case eHardKeyKind.X:
            case eHardKeyKind.Y:
            case eHardKeyKind.R:
            case eHardKeyKind.R2:
            case eHardKeyKind.L:
            case eHardKeyKind.L2:
            case eHardKeyKind.Start:
                {
                    return _e.ToString();
                }

            case eHardKeyKind.Up:
            case eHardKeyKind.Down:
                {
                    // Up and Down share one vertical axis name, so callers need GetAxisSign to
                    // tell them apart.
                    return "Key_Y";
                }

            case eHardKeyKind.Right:
            case eHardKeyKind.Left:
                {
                    return "Key_X";
                }
            case eHardKeyKind.L_AxisU:
            case eHardKeyKind.L_AxisD:
                {
                    return "L_Axis_Y";
                }

            case eHardKeyKind.L_AxisR:
            case eHardKeyKind.L_AxisL:
                {
                    return "L_Axis_X";
                }

        }

        return string.Empty;
    }


    /// <summary>
    /// 指定したキーが軸入力かどうかを調べます。
    /// </summary>
    public static bool IsAxis(this eHardKeyKind _e)
    {
        // Every direction and stick key counts as an axis; buttons and AnyKey do not.
        switch (_e)
        {
            case eHardKeyKind.Up:
            case eHardKeyKind.Down:
            case eHardKeyKind.Right:
            case eHardKeyKind.Left:
            case eHardKeyKind.L_AxisU:
            case eHardKeyKind.L_AxisD:
            case eHardKeyKind.L_AxisR:
            case eHardKeyKind.L_AxisL:
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// 軸入力の符号を返します。対象の軸入力でなければ 0 を返します。
    /// </summary>
    public static int GetAxisSign(this eHardKeyKind _e)
    {
        switch (_e)
        {
            case eHardKeyKind.Up:
            case eHardKeyKind.Right:
            case eHardKeyKind.L_AxisU:
            case eHardKeyKind.L_AxisR:
            {
                // Up and Right, on both the directional keys and the left stick, read as the
                // positive end of their axis.
                return 1;
            }

            case eHardKeyKind.Down:
            case eHardKeyKind.Left:
            case eHardKeyKind.L_AxisD:
            case eHardKeyKind.L_AxisL:
            {
                return -1;
            }
        }

        // Buttons and AnyKey give 0, so a result of 0 also means the key is not an axis.
        return 0;
    }
}
