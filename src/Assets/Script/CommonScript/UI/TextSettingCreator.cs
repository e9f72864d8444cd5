/*
 * Holds inspector-editable layout and style settings for one UI Text and applies them to a Text
 * that UIManager returns as a canvas talk text for the given kind. The Text is fetched lazily on
 * the first TextClass read, which also pushes every stored setting through Set and clears the
 * text. Each SetX method updates both the stored value and the live Text, and changes to font
 * size, length, line count or line space recompute the rect size; the plain properties only store
 * values.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

//文字列表示関連

[System.Serializable]
public class TextSettingClass
{
    private Text textClass;
    /// <summary>
    /// -1 means no Text is assigned: TextClass then returns null, and the Set methods would throw
    /// NullReferenceException, so TextKind must be set first.
    /// </summary>
    [System.NonSerialized]
    private int textKind = -1;

    [SerializeField, Tooltip("テキストの基準となる座標の設定です。")]
    private Vector2 position = new Vector2();
    [SerializeField, Range(0, 100), Tooltip("フォントサイズを設定してください。")]
    private int fontSize         = 32;
    /// <summary>
    /// Rect width in characters of FontSize; the Range limits act only in the Inspector, as the
    /// setters do not clamp.
    /// </summary>
    [SerializeField, Range(1, 50), Tooltip("文字数を設定してください。")]
    private int textMaxLength    = 1;
    [SerializeField, Range(1, 10), Tooltip("行数を設定してください。")]
    private int lineCount        = 1;
    [SerializeField, Range(1, 10), Tooltip("行間を設定してください。")]
    private float lineSpace      = 1;

    [SerializeField, Tooltip("RichTextを使用するかどうか。")]
    private bool isRichText;
    [SerializeField, Tooltip("テキストの整列設定です。")]
    private TextAnchor textAlignment;
    [SerializeField, Tooltip("テキストの整列を文字のサイズピッタリにあわせるかどうかの判定です。")]
    private bool isAlignGeometry;
    [SerializeField, Tooltip("テキストが横にはみ出た場合の対応処理の設定です。")]
    private HorizontalWrapMode widthOverMode = HorizontalWrapMode.Overflow;
    [SerializeField, Tooltip("テキストが縦にはみ出た場合の対応処理の設定です。")]
    private VerticalWrapMode heightOverMode = VerticalWrapMode.Overflow;

    [SerializeField, Tooltip("テキストの基準となる色の設定です。")]
    private Color fontColor = Color.white;

    public Text TextClass
    {
        get {
            if ( textClass == null )
            {
                if ( textKind == -1 )
                {
                    return null;
                }
                // The field is assigned before Set runs because Set reads TextClass again and
                // would otherwise fetch once more.
                textClass = SingletonMonoBehaviour<UIManager>.Instance.GetCanvasTalkText(textKind);
                Set();
                textClass.text = string.Empty;
            }

            return textClass;
        }
        set {
            textClass = value;
        }
    }

    public int TextKind
    {
        get {
            return textKind;
        }
        set {
            textKind = value;
        }
    }

    public Vector2 Position
    {
        get {
            return position;
        }
        set {
            position = value;
        }
    }

    public int FontSize
    {
        get {
            return fontSize;
        }
        set {
            fontSize = value;
        }
    }

    public int TextMaxLength
    {
        get {
            return textMaxLength;
        }
        set {
            textMaxLength = value;
        }
    }

    public int LineCount
    {
        get {
            return lineCount;
        }
        set {
            lineCount = value;
        }
    }

    public float LineSpace
    {
        get {
            return lineSpace;
        }
        set {
            lineSpace = value;
        }
    }

    public bool IsRichText
    {
        get {
            return isRichText;
        }
        set {
            isRichText = value;
        }
    }

    public TextAnchor TextAlignment
    {
        get {
            return textAlignment;
        }
        set {
            textAlignment = value;
        }
    }

    public bool IsAlignGeometry
    {
        get {
            return isAlignGeometry;
        }
        set {
            isAlignGeometry = value;
        }
    }

    public HorizontalWrapMode WidthOverMode
    {
        get {
            return widthOverMode;
        }
        set {
            widthOverMode = value;
        }
    }

    public VerticalWrapMode HeightOverMode
    {
        get {
            return heightOverMode;
        }
        set {
            heightOverMode = value;
        }
    }

    public Color FontColor
    {
        get {
            return fontColor;
        }
        set {
            fontColor = value;
        }
    }

    /// <summary>
    /// Pushes every stored setting onto the Text. Best fit is forced off so FontSize stays fixed,
    /// and raycastTarget off keeps the text out of UI raycasts.
    /// </summary>
    public void Set()
    {
        this.SetPosition(Position.x, Position.y);
        TextClass.fontSize          = FontSize;
        TextClass.lineSpacing       = LineSpace;
        this.SetAlignment( TextAlignment );
        this.SetAlignGeometry( IsAlignGeometry );
        this.SetWidthOverMode( WidthOverMode );
        this.SetHeightOverMode( HeightOverMode );
        TextClass.resizeTextForBestFit = false;
        this.SetDefaultColor( FontColor );
        TextClass.raycastTarget = false;
        this.SetDrawRectSize();
    }

    public void SetPosition( float _x, float _y )
    {
        // Set is called on the field, because through the Position property it would change a
        // returned copy of the Vector2.
        position.Set(_x, _y);
        TextClass.rectTransform.anchoredPosition = Position;
    }

    public void SetDrawRectSize()
    {
        // Width is FontSize per character; height allows FontSize+2 per line, scaled by LineSpace.
        // Example: size 32, 10 characters, 3 lines and space 1 give 320 by 102.
        TextClass.rectTransform.sizeDelta = new Vector2(FontSize * TextMaxLength, ( FontSize + 2 ) * LineCount * LineSpace);
    }

    public void SetFontSize( int _size )
    {
        FontSize = _size;
        TextClass.fontSize = _size;
        this.SetDrawRectSize();
    }

    public void SetTextMaxLength( int _length )
    {
        // Used only for the rect size, so nothing is set on the Text itself.
        TextMaxLength = _length;
        this.SetDrawRectSize();
    }

    public void SetLineCount( int _count )
    {
        LineCount = _count;
        this.SetDrawRectSize();
    }

    public void SetLineSpace( float _space )
    {
        LineSpace = _space;
        TextClass.lineSpacing = _space;
        this.SetDrawRectSize();
    }

    public void SetAlignment( TextAnchor _value )
    {
        TextAlignment = _value;
        TextClass.alignment = _value;
    }

    public void SetAlignGeometry( bool _is )
    {
        IsAlignGeometry = _is;
        TextClass.alignByGeometry = _is;
    }

    public void SetWidthOverMode( HorizontalWrapMode _mode )
    {
        WidthOverMode = _mode;
        TextClass.horizontalOverflow = _mode;
    }

    public void SetHeightOverMode( VerticalWrapMode _mode )
    {
        HeightOverMode = _mode;
        TextClass.verticalOverflow = _mode;
    }

    /// <summary>
    /// Sets the base color; rich-text color tags in the string still override it for their spans.
    /// </summary>
    public void SetDefaultColor( Color _color )
    {
        FontColor = _color;
        TextClass.color = _color;
    }
}
