/*
 * Records rich-text effect ranges (color, bold, italic, size) per display line in parallel [line,
 * slot] arrays and turns the lines into one Unity rich-text string. Callers run Init, then pair
 * SetStart and SetEnd for each range; both write to slot nowCount, which SetEnd advances, so a
 * range can start on one row and end on another. SetLineReturn scrolls every row up by one, and
 * SetMessage walks rows and slots in order, inserting opening and closing tags.
 */
using UnityEngine;

public struct sRichText
{
    public readonly int LINE_LENGTH;
    /// <summary>
    /// Slots per row; once nowCount reaches it, further SetStart and SetEnd calls are silently
    /// ignored.
    /// </summary>
    public readonly int CHANGE_LENGTH;
    /// <summary>
    /// Next free slot, shared by all rows; as a struct field it advances only in the copy the calls
    /// are made on, while copies share the arrays.
    /// </summary>
    public int nowCount;
    public int[,] changeStart;
    public int[,] changeEnd;
    /// <summary>
    /// GUI_TEXT bit flags ORed together per slot; 0 means no effect.
    /// </summary>
    public int[,] changeKind;
    public int[,] changeColor;
    public int[,] changeSize;

    /// <summary>
    /// Fresh arrays hold 0, which SetMessage reads as a start at index 0 in every slot, so Init
    /// must run before use.
    /// </summary>
    public sRichText( int _line, int _length )
    {
        LINE_LENGTH = _line;
        CHANGE_LENGTH = _length;

        nowCount = 0;
        changeStart  = new int[LINE_LENGTH, CHANGE_LENGTH];
        changeEnd    = new int[LINE_LENGTH, CHANGE_LENGTH];
        changeColor  = new int[LINE_LENGTH, CHANGE_LENGTH];
        changeSize   = new int[LINE_LENGTH, CHANGE_LENGTH];
        changeKind   = new int[LINE_LENGTH, CHANGE_LENGTH];
    }

    public void Init()
    {
        nowCount = 0;
        for ( int i = 0; i < LINE_LENGTH; i++ )
        {
            for ( int j = 0; j < CHANGE_LENGTH; j++ )
            {
                changeStart[i, j] = -1;
                changeEnd[i, j] = -1;
                changeColor[i, j] = -1;
                changeSize[i, j] = -1;
                changeKind[i, j] = 0;
            }
        }
    }

    /// <summary>
    /// Opens a range at character _index of row _line in the current slot. The kind is ORed in, so
    /// two calls before SetEnd combine flags (BOLD then COLOR gives both) with the later index
    /// kept; _value is stored only when _kind is exactly COLOR or SIZE.
    /// </summary>
    public void SetStart( int _kind, int _line, int _index, int _value = -1 )
    {
        if ( nowCount >= CHANGE_LENGTH )
        {
            return;
        }

        changeStart[_line, nowCount] = _index;
        changeKind[_line, nowCount] |= _kind;
        if ( _kind == (int)GUI_TEXT.COLOR )
        {
            changeColor[_line, nowCount] = _value;
        }
        else if ( _kind == (int)GUI_TEXT.SIZE )
        {
            changeSize[_line, nowCount] = _value;
        }
        return;
    }

    /// <summary>
    /// Sets the end on row _line, which may be later than the start row, then moves to the next
    /// slot; the closing tags go before the character at _index, so that character is outside the
    /// range.
    /// </summary>
    public void SetEnd( int _line, int _index )
    {
        if ( nowCount >= CHANGE_LENGTH )
        {
            return;
        }

        changeEnd[_line, nowCount] = _index;
        nowCount++;
        return;
    }

    /// <summary>
    /// Shifts every row up one and clears the last row. A range started but not ended on row i is
    /// first copied into row i+1 with start 0, so after the shift it resumes at the start of the
    /// line it continues on; nowCount is unchanged.
    /// </summary>
    public void SetLineReturn()
    {
        int i, j;
        for ( i = 0; i < LINE_LENGTH - 1; i++ )
        {
            for ( j = 0; j < CHANGE_LENGTH; j++ )
            {
                if ( ( changeStart[i, j] >= 0 ) && ( changeEnd[i, j] == -1 ) )
                {
                    changeStart[i + 1, j] = 0;
                    changeColor[i + 1, j] = changeColor[i, j];
                    changeSize[i + 1, j] = changeSize[i, j];
                    changeKind[i + 1, j] = changeKind[i, j];
                }
                changeStart[i, j] = changeStart[i + 1, j];
                changeEnd[i, j] = changeEnd[i + 1, j];
                changeColor[i, j] = changeColor[i + 1, j];
                changeSize[i, j] = changeSize[i + 1, j];
                changeKind[i, j] = changeKind[i + 1, j];
            }
        }
        i = 0;
        while ( i < CHANGE_LENGTH )
        {
            changeStart[LINE_LENGTH - 1, i] = -1;
            changeEnd[LINE_LENGTH - 1, i] = -1;
            changeColor[LINE_LENGTH - 1, i] = -1;
            changeSize[LINE_LENGTH - 1, i] = -1;
            changeKind[LINE_LENGTH - 1, i] = 0;
            i++;
        }
    }

    /// <summary>
    /// Joins the first LINE_LENGTH entries of _dispString, each followed by \n, into one string
    /// with tags inserted. _dispString needs at least LINE_LENGTH entries, and every index must fit
    /// its line or Insert throws.
    /// </summary>
    public string SetMessage( string[] _dispString )
    {
        string work_result = string.Empty;
        string work_string = string.Empty;
        string work_insert_text = string.Empty;
        bool isInProgress = false;
        
        int plus_length; //差し込んだ長さ分
        // Row where the open range started; closing tags use that row's kind even when the end
        // lies on a later row.
        int end_line = 0;
        int search_chlen = 0; //終了位置を探す、先頭位置
        for ( int line = 0; line < LINE_LENGTH; line++ )
        {
            work_string = _dispString[line];
            plus_length = 0;
            for ( int chlen = search_chlen; chlen < CHANGE_LENGTH; chlen++ )
            {
                //演出開始を探す
                if ( !isInProgress )
                {
                    if ( changeStart[line, chlen] < 0 )
                    {
                        continue;
                    }

                    //差し込み文字列を設定する
                    work_insert_text = string.Empty;
                    if ( ( changeKind[line, chlen] & (int)GUI_TEXT.COLOR ) > 0 )
                    {
                        work_insert_text += $"<color=#{Util.colorListString[changeColor[line, chlen]]}>";
                    }

                    if ( ( changeKind[line, chlen] & (int)GUI_TEXT.BOLD ) > 0 )
                    {
                        work_insert_text += "<b>";
                    }

                    if ( ( changeKind[line, chlen] & (int)GUI_TEXT.ITARIC ) > 0 )
                    {
                        work_insert_text += "<i>";
                    }

                    if ( ( changeKind[line, chlen] & (int)GUI_TEXT.SIZE ) > 0 )
                    {
                        work_insert_text += $"<size={changeSize[line, chlen]}>";
                    }

                    // Indices refer to the raw line, so plus_length shifts them past tags already
                    // inserted, and starts within a row must come in rising order. Example:
                    // "ABCDEF" with bold from 1 to 3 gives "A<b>BCDEF" (plus_length 3), then the
                    // end at 3+3=6 gives "A<b>BC</b>DEF".
                    work_string = work_string.Insert( changeStart[line, chlen] + plus_length, work_insert_text );
                    end_line = line;
                    search_chlen = chlen;
                    plus_length += work_insert_text.Length;
                    isInProgress = true;
                }

                //演出終了を探す
                if ( isInProgress )
                {
                    //演出終了
                    if ( changeEnd[line, search_chlen] >= 0 )
                    {
                        work_insert_text = string.Empty;
                        // Closing tags are in the reverse of the opening order, so the tags nest.
                        if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.SIZE ) > 0 )
                        {
                            work_insert_text += $"</size>";
                        }
                        if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.ITARIC ) > 0 )
                        {
                            work_insert_text += "</i>";
                        }
                        if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.BOLD ) > 0 )
                        {
                            work_insert_text += "</b>";
                        }
                        if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.COLOR ) > 0 )
                        {
                            work_insert_text += "</color>";
                        }

                        work_string = work_string.Insert( changeEnd[line, search_chlen] + plus_length, work_insert_text );

                        plus_length += work_insert_text.Length;
                        isInProgress = false;
                    }
                    else //演出が終わっていないならば
                    {
                        // The end lies on a later row, so this row is left with its tags open;
                        // because the rows join into one string, the effect spans the line break.
                        break;
                    }
                }
            }
            work_result += work_string;

            // A range still open on the last row is closed after its text, so the result leaves no
            // tag open.
            if ( ( line == ( LINE_LENGTH - 1 ) ) && isInProgress )
            {
                work_insert_text = string.Empty;
                if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.SIZE ) > 0 )
                {
                    work_insert_text += $"</size>";
                }
                if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.ITARIC ) > 0 )
                {
                    work_insert_text += "</i>";
                }
                if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.BOLD ) > 0 )
                {
                    work_insert_text += "</b>";
                }
                if ( ( changeKind[end_line, search_chlen] & (int)GUI_TEXT.COLOR ) > 0 )
                {
                    work_insert_text += "</color>";
                }
                work_result += work_insert_text;
            }

            work_result += "\n";
        }

        return work_result;
    }
}
