/*
 * Holds inspector-set debug switches for battle speed and wait scaling, forced enemy actions,
 * state display, player and enemy death or invincibility, and experience and gold multipliers.
 * Other code reads them through the properties. Only the two reward rates have setters, so they
 * can be reset at runtime. IsCheckDebugProc reports whether the debug canvas should hold scene
 * processing.
 */
using UnityEngine;

/// <summary>
/// コンポーネント : DebugController
/// 開発用のデバッグ設定。リリース版ではすべて OFF（倍率 1・速度等倍・行動指定なし）
/// </summary>
public class DebugController : SingletonMonoBehaviour<DebugController>
{
    #region inspector
    [Header("----- Debug -----")]
    [SerializeField] private bool isDebug = false;

    [Header("----- Battle -----")]
    [SerializeField] private float debugBattleSpeed = 1.0f;
    /// <summary>
    /// Scales battle waiting times; 1.0 leaves them as they are.
    /// </summary>
    [SerializeField] private float debugBattleWaitRate = 1.0f;
    [SerializeField] private bool isDebugBattleSpeedEffect = false;
    /// <summary>
    /// -1 means no forced enemy action; any other value is returned unchanged through
    /// DebugSetEnemyAction.
    /// </summary>
    [SerializeField] private int debugSetEnemyAction = -1;
    [SerializeField] private bool isDebugViewState = false;
    [SerializeField] private bool isDebugPlayerDeath = false;
    [SerializeField] private bool isDebugPlayerInvincible = false;
    [SerializeField] private bool isDebugEnemyDeath = false;
    [SerializeField] private bool isDebugEnemyInvincible = false;

    /// <summary>
    /// These two rates are the only values here with public setters, so code outside the inspector
    /// can put them back to 1.
    /// </summary>
    [Header("----- Result -----")]
    [SerializeField] private float debugGetExpRate = 1.0f;
    [SerializeField] private float debugGetGoldRate = 1.0f;
    #endregion

    #region property
    /// <summary>
    /// 戦闘の速度倍率
    /// </summary>
    public float DebugBattleSpeed { get { return this.debugBattleSpeed; } }
    /// <summary>
    /// 戦闘の待ち時間倍率
    /// </summary>
    public float DebugBattleWaitRate { get { return this.debugBattleWaitRate; } }
    /// <summary>
    /// エフェクトにも戦闘の速度倍率を掛けるかどうか
    /// </summary>
    public bool IsDebugBattleSpeedEffect { get { return this.isDebugBattleSpeedEffect; } }
    /// <summary>
    /// 敵の行動パターンの指定（-1 : 指定なし）
    /// </summary>
    public int DebugSetEnemyAction { get { return this.debugSetEnemyAction; } }
    /// <summary>
    /// 戦闘中のステータスを表示するかどうか
    /// </summary>
    public bool IsDebugViewState { get { return this.isDebugViewState; } }
    /// <summary>
    /// The death and invincibility switches have no setters, so within this class they change only
    /// through the serialized fields.
    /// </summary>
    public bool IsDebugPlayerDeath { get { return this.isDebugPlayerDeath; } }
    public bool IsDebugPlayerInvincible { get { return this.isDebugPlayerInvincible; } }
    public bool IsDebugEnemyDeath { get { return this.isDebugEnemyDeath; } }
    public bool IsDebugEnemyInvincible { get { return this.isDebugEnemyInvincible; } }
    /// <summary>
    /// 獲得経験値の倍率（リザルト表示後に 1 に戻す）
    /// </summary>
    public float DebugGetExpRate { get { return this.debugGetExpRate; } set { this.debugGetExpRate = value; } }
    /// <summary>
    /// 獲得ゴールドの倍率（リザルト表示後に 1 に戻す）
    /// </summary>
    public float DebugGetGoldRate { get { return this.debugGetGoldRate; } set { this.debugGetGoldRate = value; } }
    #endregion

    /// <summary>
    /// デバッグ処理中かどうか（デバッグ画面を開いている間はシーンの処理を止める）
    /// </summary>
    public bool IsCheckDebugProc()
    {
        // With the master switch off, the debug canvas state is never consulted, so scenes are not
        // held for debugging.
        if (!this.isDebug)
        {
            return false;
        }
        // With debug on, the scene is held exactly while UIManager reports Canvas_Debug as active.
        return SingletonMonoBehaviour<UIManager>.Instance.IsUIActive(UserUI.eUIKind.Canvas_Debug);
    }
}
