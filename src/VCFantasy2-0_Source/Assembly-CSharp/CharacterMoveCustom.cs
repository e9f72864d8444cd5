/*
 * Adds an acceleration curve to the base movement. While moving, NowSpeed restarts from Speed when
 * a new run begins, is scaled by SpeedCurve on each call, and is kept between SpeedMin and
 * SpeedMax. Stopping zeroes it and marks the curve as not started.
 */
using UnityEngine;

[System.Serializable]
public class CharacterMoveCustom : BaseCharacterMove
{
    [SerializeField, Tooltip("移動速度の最大値です。"), Range(0, 10)]
    private float speedMax = 0.8f;
    public float SpeedMax { get { return speedMax; } set { speedMax = value; } }

    [SerializeField, Tooltip("移動速度の最小値です。"), Range(0, 10)]
    private float speedMin = 0.8f;
    public float SpeedMin { get { return speedMin; } set { speedMin = value; } }

    [SerializeField, Tooltip("移動速度の加速・減速管理カーブです。")]
    private AnimationCurve speedCurve = new AnimationCurve();
    public AnimationCurve SpeedCurve { get { return speedCurve; } set { speedCurve = value; } }

    [SerializeField, Tooltip("SpeedCurveの長さです（s）。"), Range(0, 10)]
    private float speedCurveLength = 1f;
    public float SpeedCurveLength { get { return speedCurveLength; } set { speedCurveLength = value; } }

    float SpeedCurveTime { get; set; }

    public override void RunMoveSpeed(bool _isMove)
    {
        if (_isMove)
        {
            // A negative time marks the first call after a stop, so the curve clock restarts at
            // zero and the speed restarts from Speed.
            if (SpeedCurveTime < 0) {
                NowSpeed = Speed;
                SpeedCurveTime = Time.time;
            }
            // The factor multiplies the previous value, so it compounds across calls. For example,
            // Speed 2 with a curve value of 1.25 gives 2.5 before clamping.
            NowSpeed *= SpeedCurve.Evaluate((Time.time - SpeedCurveTime) / SpeedCurveLength);
            NowSpeed = Mathf.Clamp(NowSpeed, SpeedMin, SpeedMax);
        }
        else
        {
            NowSpeed = 0;
            SpeedCurveTime = -1;
        }
    }
    
    public override float GetMoveSpeedNotInit()
    {
        if (!IsMove) {
            return 0f;
        }
        if (NowSpeed > 0f) {
            return NowSpeed;
        }
        // Unlike the base class, a speed that has not started falls back to SpeedMin rather than
        // Speed.
        return SpeedMin;
    }



}
