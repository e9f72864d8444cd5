/*
 * Holds a character's move switch, base speed and current speed. RunMoveSpeed sets the current
 * speed from a move flag, and GetMoveSpeedNotInit reports a usable speed even before RunMoveSpeed
 * has set one.
 */
using UnityEngine;

[System.Serializable]
public class BaseCharacterMove : MonoBehaviour
{
    [SerializeField, Tooltip("移動するかどうかの判定です。\nチェックをはずすと移動しません。")]
    protected bool isMove = true;
    public bool IsMove { get { return isMove; } set { isMove = value; } }

    [SerializeField, Tooltip("移動速度です。"), Range(0, 10)]
    protected float speed = 0.8f;
    public float Speed { get { return speed; } set { speed = value; } }

    protected float nowSpeed;
    public float NowSpeed { get { return nowSpeed; } set { nowSpeed = value; } }

    #region method
    public virtual void RunMoveSpeed(bool _isMove)
    {
        if (_isMove)
        {
            NowSpeed = Speed;
        }
        else
        {
            NowSpeed = 0f;
        }
    }

    /// <summary>
    /// A cleared IsMove wins over any stored speed, and a zero NowSpeed falls back to Speed, so a
    /// character that has not started yet still reports its base speed.
    /// </summary>
    public virtual float GetMoveSpeedNotInit()
    {
        if (!IsMove) {
            return 0f;
        }
        if (NowSpeed > 0f) {
            return NowSpeed;
        }
        return Speed;
    }

    #endregion


}
