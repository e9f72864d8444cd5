/// <summary>
/// sRichText の装飾の種類（changeKind にビットで重ねる）
/// </summary>
[System.Flags]
public enum GUI_TEXT
{
    COLOR = 1 << 0,
    SIZE = 1 << 1,
    BOLD = 1 << 2,
    ITARIC = 1 << 3,
}
