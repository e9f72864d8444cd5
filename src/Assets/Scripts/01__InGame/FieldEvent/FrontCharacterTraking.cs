/*
 * Decides which of the four grid directions a follower should walk to keep up with the party
 * member ahead of it, as reported by CharacterManager.GetFrontPlayerMoveState. UpdateFrontTraking
 * applies that choice to the controller. CheckNextDirection only previews it into
 * NextMoveDirection and then restores MoveDirection. Both use CheckSignXMove and CheckSignYMove,
 * which treat a gap under 0.23 on an axis as aligned. Both also carry IsOver and IsWalkWait
 * between calls, so an instance's result depends on its earlier calls.
 */
using UnityEngine;

public class FrontCharacterTraking
{
    /// <summary>
    /// True when the follower is at least 0.23 away from the leader on both axes. In that case
    /// either axis may be walked, not only the one it is already aligned on.
    /// </summary>
    bool IsOver = false;
    /// <summary>
    /// Set in UpdateFrontTraking once the follower comes within a combined 0.23 of a stopped or
    /// blocked leader. While it is set, the follower stays still until the leader is at least 0.23
    /// away on some axis.
    /// </summary>
    bool IsWalkWait = false;
    public bool IsNowWalking = false;

    /// <summary>
    /// When false, each step is first checked against the map 0.24 ahead, and a blocked axis is
    /// given up so that the other axis can be tried.
    /// </summary>
    public bool IsTargetFront = true;

    /// <summary>
    /// Returns true when it has settled the vertical decision: up or down toward _pos, or a stop
    /// through _isWalk when the heights are equal. It returns false when the follower is not
    /// column-aligned (_x at least 0.23) and IsOver is clear, or when the map blocks the step, so
    /// the caller falls back to the horizontal check.
    /// </summary>
    bool CheckSignYMove(BaseCharacterController _ctrl, Vector3 _pos, float _x, ref bool _isWalk)
    {
        if (_x < 0.23f || IsOver)
        {
            if (_ctrl.transform.position.y < _pos.y)
            {
                if (!IsTargetFront)
                {
                    if (_ctrl.IsCollisionMap(_ctrl.gameObject.transform.localPosition + new Vector3(0, 0.24f, 0)))
                    {
                        return false;
                    }
                }
                _ctrl.MoveDirection = Vector2.up;
                return true;
            }
            else if (_ctrl.transform.position.y > _pos.y)
            {
                if (!IsTargetFront)
                {
                    if (_ctrl.IsCollisionMap(_ctrl.gameObject.transform.localPosition + new Vector3(0, -0.24f, 0)))
                    {
                        return false;
                    }
                }
                _ctrl.MoveDirection = Vector2.down;
                return true;
            }
            else
            {
                _isWalk = false;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Horizontal mirror of CheckSignYMove, gated by the vertical gap _y instead of _x.
    /// </summary>
    bool CheckSignXMove(BaseCharacterController _ctrl, Vector3 _pos, float _y, ref bool _isWalk)
    {
        if (_y < 0.23f || IsOver)
        {
            if (_ctrl.transform.position.x < _pos.x)
            {
                if (!IsTargetFront)
                {
                    if (_ctrl.IsCollisionMap(_ctrl.gameObject.transform.localPosition + new Vector3(0.24f, 0, 0)))
                    {
                        return false;
                    }
                }
                _ctrl.MoveDirection = Vector2.right;
                return true;
            }
            else if (_ctrl.transform.position.x > _pos.x)
            {
                if (!IsTargetFront)
                {
                    if (_ctrl.IsCollisionMap(_ctrl.gameObject.transform.localPosition + new Vector3(-0.24f, 0, 0)))
                    {
                        return false;
                    }
                }
                _ctrl.MoveDirection = Vector2.left;
                return true;
            }
            else
            {
                _isWalk = false;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Measures the gaps from the given _pos rather than the transform position. In the Stop or
    /// Coll states it previews no movement, and it can clear IsWalkWait but never sets it.
    /// </summary>
    public void CheckNextDirection(BaseCharacterController _ctrl, Vector3 _pos, int _partyNumber)
    {
        Vector3 _frontPos = Vector3.zero;
        Vector3 _frontDir = Vector3.zero;

        BaseCharacterController.eMoveState _state = CharacterManager.Instance.GetFrontPlayerMoveState(_ctrl.CharaKind, _partyNumber, ref _frontPos, ref _frontDir, IsTargetFront);

        // CheckSignXMove and CheckSignYMove write MoveDirection directly, so its current value is
        // saved here and put back at the end; only NextMoveDirection keeps the result.
        Vector3 _base = _ctrl.MoveDirection;

        bool _isWalk = true;

        switch (_state)
        {
            case BaseCharacterController.eMoveState.Move:
                {
                    float _x = Mathf.Abs(_pos.x - _frontPos.x);
                    float _y = Mathf.Abs(_pos.y - _frontPos.y);

                    if (IsWalkWait)
                    {
                        if (_x < 0.23f && _y < 0.23f)
                        {
                            _isWalk = false;
                            break;
                        }
                        else
                        {
                            IsWalkWait = false;
                        }
                    }

                    if (_x < 0.23f || _y < 0.23f)
                    {
                        IsOver = false;
                    }
                    else
                    {
                        IsOver = true;
                    }

                    //NPC

                    if (_x < _y)
                    {
                        if (!CheckSignYMove(_ctrl, _frontPos, _x, ref _isWalk))
                        {
                            CheckSignXMove(_ctrl, _frontPos, _y, ref _isWalk);
                        }
                    }
                    else
                    {
                        if (!CheckSignXMove(_ctrl, _frontPos, _y, ref _isWalk))
                        {
                            CheckSignYMove(_ctrl, _frontPos, _x, ref _isWalk);
                        }
                    }


                    // If the chosen direction matches the leader's direction while both gaps are
                    // under 0.23, the follower does not walk this step.
                    if (_ctrl.MoveDirection == _frontDir)
                    {
                        if (_x < 0.23f && _y < 0.23f)
                        {
                            _isWalk = false;
                        }
                    }
                }
                break;

            case BaseCharacterController.eMoveState.Stop:
            case BaseCharacterController.eMoveState.Coll:
                {
                    _ctrl.MoveDirection = Vector3.zero;
                }
                break;
        }

        if (_isWalk == false)
        {
            _ctrl.MoveDirection = Vector3.zero;
        }

        _ctrl.NextMoveDirection = _ctrl.MoveDirection;
        _ctrl.MoveDirection = _base;
    }


    /// <summary>
    /// With _isCall, the leader's state is treated as Move, and the return value tells whether a
    /// nonzero direction was chosen; without it, the method always returns true.
    /// UpdateDirectionAnimation runs on every call, whichever branch is taken.
    /// </summary>
    public bool UpdateFrontTraking(BaseCharacterController _ctrl, int _partyNumber, bool _isCall)
    {

        Vector3 _frontPos = Vector3.zero;
        Vector3 _frontDir = Vector3.zero;

        BaseCharacterController.eMoveState _state = CharacterManager.Instance.GetFrontPlayerMoveState(_ctrl.CharaKind, _partyNumber, ref _frontPos, ref _frontDir, IsTargetFront);

        if (_isCall)
        {
            _state = BaseCharacterController.eMoveState.Move;
        }

        bool _isWalk = true;

        // Cleared on every call and set only when a Move-state decision is actually made. Callers
        // can therefore tell apart a call where the controller was already mid-step.
        IsNowWalking = false;
        switch (_state)
        {
            case BaseCharacterController.eMoveState.Move:
                {
                    // 移動中ならその判定は行わない
                    if (_ctrl.IsNowMove) break;
                    // Reached only when the controller is not mid-step. A step in progress keeps
                    // its direction, because _isWalk stays true.
                    IsNowWalking = true;

                    float _x = Mathf.Abs(_ctrl.transform.position.x - _frontPos.x);
                    float _y = Mathf.Abs(_ctrl.transform.position.y - _frontPos.y);

                    if (IsWalkWait)
                    {
                        if (_x < 0.23f && _y < 0.23f)
                        {
                            _isWalk = false;
                            break;
                        }
                        else
                        {
                            IsWalkWait = false;
                        }
                    }

                    if (_x < 0.23f || _y < 0.23f)
                    {
                        IsOver = false;
                    }
                    else
                    {
                        IsOver = true;
                    }

                    //NPC

                    if (_x < _y)
                    {
                        if (!CheckSignYMove(_ctrl, _frontPos, _x, ref _isWalk))
                        {
                            CheckSignXMove(_ctrl, _frontPos, _y, ref _isWalk);
                        }
                    }
                    else
                    {
                        if (!CheckSignXMove(_ctrl, _frontPos, _y, ref _isWalk))
                        {
                            CheckSignYMove(_ctrl, _frontPos, _x, ref _isWalk);
                        }
                    }

                    // _isCall drops the same-direction condition, so a called follower stops
                    // whenever both gaps are under 0.23.
                    if (_ctrl.MoveDirection == _frontDir || _isCall)
                    {
                        if (_x < 0.23f && _y < 0.23f)
                        {
                            _isWalk = false;
                        }
                    }
                }
                break;

            case BaseCharacterController.eMoveState.Stop:
            case BaseCharacterController.eMoveState.Coll:
                {
                    if (IsWalkWait == false)
                    {
                        float _x = Mathf.Abs(_ctrl.transform.position.x - _frontPos.x);
                        float _y = Mathf.Abs(_ctrl.transform.position.y - _frontPos.y);

                        // Uses the summed gap, which is stricter than the per-axis test. For
                        // example, gaps of 0.1 and 0.1 (sum 0.2) start waiting, while 0.2 and 0.1
                        // (sum 0.3) do not.
                        if ((_x + _y) < 0.23f)
                        {
                            IsWalkWait = true;
                        }
                    }
                }
                break;
        }

        if (_isWalk == false)
        {
            _ctrl.MoveDirection = Vector3.zero;
            // Clearing IsNowMove as well lets the next call make a fresh decision instead of
            // breaking out as mid-step.
            _ctrl.IsNowMove = false;
        }


        _ctrl.UpdateDirectionAnimation();

        if (_isCall)
        {
            return _ctrl.MoveDirection != Vector3.zero;
        }
        else {
            return true;
        }
    }
}
