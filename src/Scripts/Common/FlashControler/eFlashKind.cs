/// <summary>
/// フラッシュの種類。値は SpriteFlashManager.FlashCtrl の添字として使われる。
/// 名前で参照している箇所はなく、インスペクタ（シーン定義）で数値を指定する。
/// </summary>
public enum eFlashKind
{
}
