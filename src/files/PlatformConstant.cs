/// <summary>
/// PlatformControl.SDKCallBack に渡す広告の呼び出し番号。
/// 正 : インタースティシャル広告("INTER")、負 : 動画リワード広告("REWARD")、0 : 広告なし("NONE")。
/// </summary>
public static class PlatformConstant
{
    // ButtonAnimation の動画広告ボタン（成功時に報酬を渡すのでリワード = 負の値）
    public enum eFuncCode
    {
        FUNC_VIDEO_AD_STAR = -1,
        FUNC_VIDEO_AD_GOLD = -2,
        FUNC_VIDEO_AD_BATTLEREWARD = -3,
        FUNC_VIDEO_AD_BATTLEHP = -4,
        FUNC_VIDEO_AD_FIELD = -5,
    }
}
