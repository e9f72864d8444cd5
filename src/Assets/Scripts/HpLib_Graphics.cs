/*
 * Draws shapes, textured images and text with Unity's immediate-mode GL and GUI APIs, mapping a
 * fixed base resolution onto the real window. fastInit sets the anchor and flip bit values,
 * material and style, and must run before any drawing; init or resize then computes letterbox
 * offsets, and SetGUIView sets the GUI offset and scale. Each draw call turns its coordinates into
 * GUI pixels through GUIGetRect, which applies group mirroring, GUI scale and offset, translation
 * and anchor flags. It then writes the result into the shared scratch arrays vertexs, textcode and
 * colors, normalises them to 0..1, and emits them between GL.Begin and GL.End. Current colour,
 * colour filter, translation and group state persist between calls, so they must be set before the
 * draw they should affect.
 */
using UnityEngine;
using System;
using UserLibrary;

    /**
     * グラフィックス
     */
public class HpLib_Graphics
{
    /// <summary>
    /// Set only by fastInit; when true, shape methods map points through GUIGetRect and GUIVertex,
    /// otherwise raw base coordinates go through vertextHanten.
    /// </summary>
    bool GUIGLFLag = false;
    /// <summary>
    /// Drawing methods test it with Unity's implicit bool and return without drawing while it is
    /// null or destroyed.
    /// </summary>
    private Material mat;
    /// <summary>
    /// Shared by all text calls; drawString overwrites its colour and font size every time, and the
    /// stringWidth and stringHeight overloads that use it measure with whatever size it currently
    /// holds.
    /// </summary>
    private GUIStyle myGUIStyle;
    //デバック用
    private float unityOrgX;
    private float unityOrgY;
    protected HpLib_GSystem gSys;

    /// <summary>
    /// UV pairs for the four quad corners, in the same corner order as vertexs, filled by
    /// textcodeMesh.
    /// </summary>
    private float[] textcode = new float[8];
    /// <summary>
    /// Four vertices of x, y, z; lines fill 6 entries, triangles 9 and quads 12, and every draw
    /// call reuses the same array.
    /// </summary>
    private float[] vertexs = new float[12];
    /// <summary>
    /// RGBA per vertex, 0..1; drawGraphic reads only the first four entries.
    /// </summary>
    private float[] colors  = new float[16];
    /// <summary>
    /// Current RGBA in 0..255; it starts as opaque black.
    /// </summary>
    private int[] nowColor = new int[] { 0, 0, 0, 255 };
    /// <summary>
    /// Per-channel multipliers; fastInit sets all four to 1 and colorFilter changes only the first
    /// three, so the alpha multiplier stays 1.
    /// </summary>
    private float[] colorFilter_now = new float[4];

    /* 描画情報 */
    public int screenWidth;
    public int screenHeight;
    public int baseWidth;
    public int baseHeight;
    /// <summary>
    /// Letterbox offsets computed by resize, in base-resolution units.
    /// </summary>
    public int orgX;
    public int orgY;

    /// <summary>
    /// Only fastInit assigns it, always to 1; getAddX and getAddY multiply by it.
    /// </summary>
    private float scale = 1.0f;

    /* バッファに対する実画面の拡大率 */
    public float screenScale = 1.0f;

    /* canvasの情報 */
    private int viewportWidth;
    private int viewportHeight;
    /// <summary>
    /// Read only by trimmingClipRect, with y measured from the bottom of the viewport.
    /// </summary>
    private float clipX;
    private float clipY;
    private float clipW;
    private float clipH;

    /// <summary>
    /// Relative to a 500-unit-wide reference: drawString scales it by GUIGetRect_w() / 500.
    /// </summary>
    public int fontSize = 24;
    // 描画設定
    public int LEFT;
    /// <summary>
    /// Bit flags combined with |; LEFT and TOP are 0, so they are the default and can never be
    /// tested with &amp;.
    /// </summary>
    public int TOP;
    public int HCENTER;
    public int VCENTER;
    public int RIGHT;
    public int BOTTOM;
    public int SCALE;
    public int TILE;
    public int HFLIP;
    public int VFLIP;

    /** 登録できる描画文字の最大数 */
    private const int STR_IMAGE_MAX = 30;

    /* 相対描画座標を記憶。setTranslateで操作する。 */
    private float defTransX;
    private float defTransY;

    /* 実際の相対描画座標 */
    private float nowAddX;
    /// <summary>
    /// Added by GUIGetRect after the GUI scale is applied, so this offset is in GUI pixels, not
    /// base units.
    /// </summary>
    private float nowAddY;

    private bool isGrayScale; // グレイスケール状態か？
    private bool clippingNow; // クリッピング中か

    protected const int circleQ = 100;
    // 図形の種類
    protected const int D_DRECT = 0;
    /// <summary>
    /// Selects the GL primitive in drawGraphic; D_TRIANGLES is declared further down.
    /// </summary>
    protected const int D_FRECT = 1;
    protected const int D_DCIRCLE = 2;
    protected const int D_FCIRCLE = 3;
    protected const int D_LINE = 4;

    public HpLib_Graphics(){}

    /// <summary>
    /// Assigns the flag bit values, so any anchor or flip test before this call sees every flag as
    /// 0. It does not reset nowColor or the translation.
    /// </summary>
    public void fastInit(Material _mat, GUIStyle _myGUIStyle)
    {
        GUIGLFLag = true;
        scale = 1.0f;
        screenScale = 1.0f;
        fontSize = 24;
        LEFT = 0;
        TOP = 0;
        HCENTER = 1;
        VCENTER = 2;
        RIGHT = 4;
        BOTTOM = 8;
        SCALE = 16;
        TILE = 32;
        HFLIP = 64;
        VFLIP = 128;
        mat = _mat;
        myGUIStyle = _myGUIStyle;
        for (int i = 0; i < 4; i++) {
            colorFilter_now[i] = 1;
        }
        isGrayScale = false;
        clippingNow = false;
    }

    /** 基準解像度を設定し、画面サイズに合わせる。 **/
    public void init(int width, int height, int baseWidth, int baseHeight)
    {
        this.baseWidth = baseWidth;
        this.baseHeight = baseHeight;
        // resize needs baseWidth and baseHeight, so they are stored first.
        resize(width, height);
    }

    /** 縦横比が適切になるようなサイズを計算し拡大縮小し、行を冒頭に戻す。
     **/
    public void resize(int w, int h)
    {
        float sc;
        // If the window is relatively taller than the base, the width fits and extra height is
        // centred; otherwise the height fits. For base 960×540 and window 1280×960: 1.333 < 1.778,
        // so hh = 720, orgY = 90, screenHeight = 720 and sc = 1.333.
        if ((float)w / (float)baseWidth < (float)h / (float)baseHeight) {
            float hh = (float)h * baseWidth / w;
            orgX = 0;
            orgY = (int)(hh - baseHeight) / 2;
            screenWidth = baseWidth;
            // Adding 0.999 before truncating rounds a fractional size up, so the virtual screen is
            // never smaller than the window.
            screenHeight = (int) (hh + 0.999f);
            sc = (float)w / baseWidth;
        } else {
            float ww = (float)w * baseHeight / h;
            orgX = (int)(ww - baseWidth) / 2;
            orgY = 0;
            screenWidth = (int) (ww + 0.999f);
            screenHeight = baseHeight;
            sc = (float)h / baseHeight;
        }
        screenScale = sc;
        // Any translation set before resizing is discarded.
        nowAddX = 0;
        nowAddY = 0;
    }

    public void setOrigin(int x, int y)
    {
        // Replaces the translation outright, while setTranslate accumulates onto it.
        nowAddX = x;
        nowAddY = y;
    }

    public void setTranslate(int x, int y)
    {
        nowAddX += x;
        nowAddY += y;
    }

    /** 色を設定する。
     * @param r 赤成分、g 緑成分、b 青成分をを0～255の値で指定
     */
    public void setColor(int r, int g, int b) 
    {
        // Keeps the current alpha.
        setColor(r, g, b, nowColor[3]);
    }
    /** alpha値を設定する。alphaは、半透明度は、0..255の値で指定。0は、透明、255は、完全に、不透明を表す。
     ** 例：0に設定して、setColorを呼び出すと、リセットされるので、setAlphaは、setColorの後に呼びだす。
     **/ 
    public void setAlpha(int alpha)
    {
        // Keeps the current RGB, so only the transparency changes.
        setColor(nowColor[0], nowColor[1], nowColor[2], alpha);
    }
    /** 色を設定する。
     * @param r 赤成分、g 緑成分、b 青成分、alpha 半透明度を0～255の値で指定。
     */
    public void setColor(int r, int g, int b, int alpha) 
    {
        nowColor[0] = r;
        nowColor[1] = g;
        nowColor[2] = b;
        nowColor[3] = alpha;
    }
    
    /** 色を設定する。色は16進値の 0xaarrggbb で指定。
     *@param color 設定する色をint値 0xaarrggbb で指定。
     */
    public void setColor(int color) 
    {
        // Channel order is aarrggbb: 0x80FF0000 gives r = 255, g = 0, b = 0 and a = 128. When
        // alpha is 0x80 or more the int is negative; the arithmetic shift sign-extends, but the &
        // 255 mask still yields 0..255.
        nowColor[0] = color >> 16 & (255);
        nowColor[1] = color >> 8 & (255);
        nowColor[2] = color >> 0 & (255);
        nowColor[3] = color >> 24 & (255);
    }
    
    
    /** 現在の色とカラーフィルタから、描画用の色（0.0～1.0）を作る。
     */
    private void setGraphicsColor(int count)
    {
        // Writes count identical copies of the filtered colour. For nowColor (255, 128, 0, 255)
        // and a filter of 1, each copy is (1, 0.502, 0, 1).
        float kk = 0;
        for (int i = 0; i < count; i++) {
            kk = (nowColor[3] / 255f);
            colors[i * 4 + 0] = nowColor[0] / 255f * colorFilter_now[0];
            colors[i * 4 + 1] = nowColor[1] / 255f * colorFilter_now[1];
            colors[i * 4 + 2] = nowColor[2] / 255f * colorFilter_now[2];
            colors[i * 4 + 3] = nowColor[3] / 255f * colorFilter_now[3];
        }
    }

    /** クリアカラー（背景を消去するときの色）を設定する。
     **/
    public void setClearColor(int r, int g, int b)
    {
    }

    /** setColorの引数に使うRGBから色を作る **/
    public int getColorOfRGB(int r, int g, int b) 
    {
        // Each component must be 0..255 or its bits spill into the neighbouring channel; alpha 255
        // makes the result negative, which setColor(int) handles through masking.
        return 255 << 24 | r << 16 | g << 8 | b << 0;
    }

    /** setColorの引数に使うRGBから色を作る。Aはアルファ値です。 **/
    public int getColorOfRGBA(int r, int g, int b, int a) 
    {
        return a << 24 | r << 16 | g << 8 | b << 0;
    }

    /** 画像をRGBのカラーフィルタで指定された割合で強調表示する。  
     ** 各パラメータは、0～1.0の値を指定する。
     **/
    public void colorFilter(float r, float g, float b) 
    {
        // Alpha is left untouched, so the filter never changes transparency.
        colorFilter_now[0] = r;
        colorFilter_now[1] = g;
        colorFilter_now[2] = b;
    }

    /** 画像をグレイスケール化する。trueで処理を有効にする **/
    public void colorGrayScale(bool grayScale)
    {
        isGrayScale = grayScale;
        // Throws NullReferenceException unless the protected gSys field has been assigned.
        gSys.setGrayScale(grayScale);
    }

    /** 文字サイズを設定する。fontSizeは、バッファ解像度の大きさに対する文字の大きさで指定する。  
     */
    public void setFont(int fontSize) {
        this.fontSize = fontSize;
    }

    /** 文字列の長さを調べて返す。 **/
    public int stringWidth(string mozi) 
    {
        // The width is in GUI pixels at the style's current font size, so a call before drawString
        // uses the size from the previous drawString.
        return (int)myGUIStyle.CalcSize(new GUIContent(mozi)).x;
    }

    /** 文字列の長さを調べて返す。フォントサイズも指定 **/
    public int stringWidth(string mozi, int fontSize) 
    {
        return 0;
    }

    public int stringHeight()
    {
        return 0;
    }
    public int stringHeight(string mozi)
    {
        // The height is in GUI pixels, measured the same way as stringWidth.
        return (int)myGUIStyle.CalcSize(new GUIContent(mozi)).y;
    }



    public void clear() 
    {
    }

    public void drawLine(float x0, float y0, float x1, float y1)
    {
        if (GUIGLFLag) {
            // A zero-size rect means only the position transforms apply to each endpoint.
            Rect _r1 = GUIGetRect(x0, y0, 0, 0, LEFT | TOP);
            Rect _r2 = GUIGetRect(x1, y1, 0, 0, LEFT | TOP);
            vertexs[0] = _r1.x; 
            vertexs[1] = _r1.y;
            vertexs[2] = 0;
            vertexs[3] = _r2.x; 
            vertexs[4] = _r2.y;
            vertexs[5] = 0;
        } else {
            vertexs[0] = x0; 
            vertexs[1] = y0;
            vertexs[2] = 0;
            vertexs[3] = x1; 
            vertexs[4] = y1;
            vertexs[5] = 0;
        }
        this.drawGraphic(D_LINE, 6);
    }

    /** 四角を描画する。 **/
    public void drawRect(float x, float y, float w, float h)
    {
        // Insets the outline by one unit on each side: (10, 10, 100, 50) is outlined from (11, 11)
        // to (109, 59).
        x++; y++; w-=2; h-=2;
        if (GUIGLFLag) {
            Rect _r = GUIGetRect(x, y, w, h, LEFT | TOP);
            // Corner order is top-left, bottom-left, bottom-right, top-right; drawGraphic joins
            // them in that loop.
            vertexs[0] = _r.x; 
            vertexs[1] = _r.y;
            vertexs[2] = 0;
            vertexs[3] = _r.x; 
            vertexs[4] = _r.y + _r.height;
            vertexs[5] = 0;
            vertexs[6] = _r.x + _r.width; 
            vertexs[7] = _r.y + _r.height;
            vertexs[8] = 0;
            vertexs[9] = _r.x + _r.width; 
            vertexs[10] = _r.y;
            vertexs[11] = 0;
        } else {
            vertexs[0] = x; 
            vertexs[1] = y;
            vertexs[2] = 0;
            vertexs[3] = x; 
            vertexs[4] = y + h;
            vertexs[5] = 0;
            vertexs[6] = x + w; 
            vertexs[7] = y + h;
            vertexs[8] = 0;
            vertexs[9] = x + w; 
            vertexs[10] = y;
            vertexs[11] = 0;
        }
        this.drawGraphic(D_DRECT, 12);
    }

    /** 塗りつぶした四角を描画する。 **/
    public void fillRect(float x, float y, float w, float h)
    {
        if (GUIGLFLag) {
            Rect _r = GUIGetRect(x, y, w, h, LEFT | TOP);
            // Order is bottom-right, bottom-left, top-right, top-left, so the triangle strip's two
            // triangles cover the rectangle without crossing.
            vertexs[0] = _r.x + _r.width; 
            vertexs[1] = _r.y + _r.height; 
            vertexs[2] = 0;
            vertexs[3] = _r.x; 
            vertexs[4] = _r.y + _r.height; 
            vertexs[5] = 0;
            vertexs[6] = _r.x + _r.width; 
            vertexs[7] = _r.y;
            vertexs[8] = 0;
            vertexs[9] = _r.x; 
            vertexs[10] = _r.y;
            vertexs[11] = 0;
        } else {
            vertexs[0] = x + w; 
            vertexs[1] = y + h; 
            vertexs[2] = 0;
            vertexs[3] = x; 
            vertexs[4] = y + h; 
            vertexs[5] = 0;
            vertexs[6] = x + w; 
            vertexs[7] = y;
            vertexs[8] = 0;
            vertexs[9] = x; 
            vertexs[10] = y;
            vertexs[11] = 0;
        }
        this.drawGraphic(D_FRECT, 12);
    }

    /** 画面全体を現在の色で塗りつぶす。 **/
    public void fillAll() 
    {
        // Starts at the negative letterbox offsets and spans screenWidth × screenHeight.
        fillRect(-this.orgX, -this.orgY, screenWidth, screenHeight);
    }

    // 図形などを描画する
    protected void drawGraphic(int kind, int elementNumber)
    {
        if (!mat) {
            return;
        }

        // Only the first colour is used for the whole primitive.
        setGraphicsColor(4);
        Color color = new Color(colors[0], colors[1], colors[2], colors[3]);

        // Both conversions produce 0..1 coordinates with y pointing up, matching GL.LoadOrtho,
        // whose view spans (0,0) at the bottom-left to (1,1) at the top-right.
        if (GUIGLFLag) {
            GUIVertex(elementNumber);
        } else {
            vertextHanten(elementNumber);
        }

        // Push and Pop keep the orthographic matrix from leaking into other rendering.
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();
        switch (kind) {
        case D_FRECT: // 塗りつぶし四角形
            GL.Begin(GL.TRIANGLE_STRIP);
            GL.Color(color);
            GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
            GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
            GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
            GL.Vertex3(vertexs[9], vertexs[10], vertexs[11]);
            break;
        case D_DRECT: // 縁取り四角形
            // GL.LINES takes independent pairs, so each corner is sent twice to close the four
            // edges.
            GL.Begin(GL.LINES);
            GL.Color(color);
            GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
            GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
            GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
            GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
            GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
            GL.Vertex3(vertexs[9], vertexs[10], vertexs[11]);
            GL.Vertex3(vertexs[9], vertexs[10], vertexs[11]);
            GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
            break;
        case D_DCIRCLE: // 縁取り円
            break; 
        case D_FCIRCLE: // 塗りつぶし円
            break;
        case D_LINE: // 線
            GL.Begin(GL.LINES);
            GL.Color(color);
            GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
            GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
            break;
        case D_TRIANGLES:
            GL.Begin(GL.TRIANGLES);
            GL.Color(color);
            GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
            GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
            GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
            break;
        default:
            break;
        }
        GL.End();
        GL.PopMatrix();
    }

    /// <summary>
    /// Shared destination rect, written by setDrawFlag and drawString and read by trimmingClipRect.
    /// </summary>
    private float img_dx; // 始点X
    private float img_dy; // 始点Y
    private float img_dw; // 始点W
    private float img_dh; // 始点H
    /// <summary>
    /// Computes the destination rect into img_dx through img_dh: it mirrors inside the group, adds
    /// orgX to x only, doubles the size for SCALE, and shifts by the anchor flags. For x = 100, w =
    /// 40 and HCENTER, img_dx = 80 + orgX.
    /// </summary>
    private void setDrawFlag(float x, float y, float w, float h, int flag, bool is2D)
    {
        if (isGroupDraw) {
            if ((flag & HFLIP) != 0) {
                // Mirrors inside the group: with group x = 0 and w = 200, an item at x = 30 with w
                // = 40 moves to 130.
                x = groupX + groupW - (x - groupX) - w;
            }
            if ((flag & VFLIP) != 0) {
                y = groupY + groupH - (y - groupY) - h;
            }
        }

        img_dx = x + orgX;
        img_dy = y;
        img_dw = w;
        img_dh = h;

        if ((flag & SCALE) != 0) {
            img_dw *= 2;
            img_dh *= 2;
        }

        if (is2D) {
            if ((flag & RIGHT)   != 0) img_dx -= img_dw;
            if ((flag & BOTTOM)  != 0) img_dy -= img_dh;
            if ((flag & HCENTER) != 0) img_dx -= img_dw/2;
            if ((flag & VCENTER) != 0) img_dy -= img_dh/2;
        }else{
            if ((flag & RIGHT)   != 0) img_dx -= img_dw;
            if ((flag & BOTTOM)  != 0) img_dy -= img_dh;
            if ((flag & HCENTER) != 0) img_dx -= img_dw/2;
            if ((flag & VCENTER) != 0) img_dy -= img_dh/2;
        }
    }

    /** 画像を描画する。flagは原点位置。
     *  使用例：ｆlag = LEFT | TOPとすると座標x、yは、左上の位置になる。
     *  何も指定しなければ、左上が（0,0）原点になる。
     ***/
    public void drawImage(HpLib_Image image, float x, float y, int flag)
    {
        if (image == null) return;
        if (image.bg == null) return;

        // Draws at the texture's pixel size.
        drawScaleImage(image, x, y, image.bg.width, image.bg.height, flag);
    }

    /** 画像を拡大縮小率を指定して描画する。  
     **/
    public void drawScaleImage(HpLib_Image image, float x, float y, float w, float h, int flag) {
        if (image == null) return;
        if (image.bg == null) return;
        if (!mat) return;

        // RGB comes from the filter times alpha, not from nowColor's RGB, so setColor tints shapes
        // but not images. Alpha 128 with a filter of 1 gives (0.502, 0.502, 0.502, 0.502).
        float kk = (nowColor[3] / 255f);
        Color color = new Color(kk * colorFilter_now[0], kk * colorFilter_now[1], kk * colorFilter_now[2], kk);

        // 座標変換
        Rect _rect = GUIGetRect(x, y, w, h, flag);

        vertexs[0] = _rect.x + _rect.width; 
        vertexs[1] = _rect.y + _rect.height; 
        vertexs[2] = 0;
        vertexs[3] = _rect.x; 
        vertexs[4] = _rect.y + _rect.height; 
        vertexs[5] = 0;
        vertexs[6] = _rect.x + _rect.width; 
        vertexs[7] = _rect.y; 
        vertexs[8] = 0;
        vertexs[9] = _rect.x; 
        vertexs[10] = _rect.y; 
        vertexs[11] = 0;
        // Images always take the GUI conversion, whatever GUIGLFLag is.
        GUIVertex(12);

        textcodeMesh(image, 0, 0, image.bg.width, image.bg.height);
        float wk;
        // Corners 0/2 and 4/6 differ only in u, so swapping their u values mirrors horizontally;
        // VFLIP swaps each bottom corner's full UV pair with the matching top one.
        if ((flag & HFLIP)!= 0) {
            wk = textcode[0]; textcode[0] = textcode[2]; textcode[2] = wk;
            wk = textcode[4]; textcode[4] = textcode[6]; textcode[6] = wk;
        }
        if ((flag & VFLIP)!= 0) {
            wk = textcode[0]; float wk1 = textcode[1];
            textcode[0] = textcode[4]; textcode[1] = textcode[5];
            textcode[4] = wk; textcode[5] = wk1;

            wk = textcode[2]; wk1 = textcode[3];
            textcode[2] = textcode[6]; textcode[3] = textcode[7];
            textcode[6] = wk; textcode[7] = wk1;
        }

        // 以下、GL
        mat.mainTexture = image.bg;
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();
        GL.Begin(GL.TRIANGLE_STRIP);
        GL.Color(color);
        GL.TexCoord2(textcode[0],textcode[1]);
        GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
        GL.TexCoord2(textcode[2],textcode[3]);
        GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
        GL.TexCoord2(textcode[4],textcode[5]);
        GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
        GL.TexCoord2(textcode[6],textcode[7]);
        GL.Vertex3(vertexs[9], vertexs[10], vertexs[11]);
        GL.End();
        GL.PopMatrix();
        mat.mainTexture = null; // これしないと、他のGUITextがおかしくなる
    }

    /// <summary>
    /// Clips the img_* destination rect to the clip rect and shrinks the source rect in proportion.
    /// With clipX = 0, img_dx = -10, img_dw = 100 and sw = 50: wrate = 0.5, img_dw becomes 90, sx
    /// grows by 5, sw becomes 45 and img_dx becomes 0.
    /// </summary>
    private int[] trimmingClipRect(int sx, int sy, int sw, int sh)
    {
        float xx = img_dx - clipX;
        float ww = (clipX + clipW) - (img_dx + img_dw);
        float hh = viewportHeight - clipY - (img_dy + img_dh);
        // xx, ww, hh and yy measure the overhang on the left, right, bottom and top; negative
        // means the image crosses that edge.
        float yy = img_dy - (viewportHeight - (clipY + clipH));

        // 描画元と描画先の比率
        float wrate = sw / img_dw;
        float hrate = sh / img_dh;

        if (xx < 0) {
            img_dw += xx;
            sx -= (int)(xx * wrate);
            sw += (int)(xx * wrate);
            img_dx -= xx;
        }
        if (ww < 0) {
            img_dw += ww;
            sw += (int)(ww * wrate);
        }
        if (hh < 0) {
            img_dh += hh;
            sy -= (int)(hh * hrate);
            sh += (int)(hh * hrate);
            img_dy = viewportHeight - clipY - img_dh;
            img_dh -= 0.9999f; // 描画高さが画面ギリギリで描画されなくなるのを回避
        }
        if (yy < 0) {
            img_dh += yy;
            img_dy -= yy + 0.9999f;
            sh += (int)(yy * hrate);
        }
        // The source y is returned at the bottom edge with a negative height, so the region reads
        // upward.
        int[] array = { sx, sy+sh, sw, -sh };
        return array;
    }

    public void drawTransImage(HpLib_Image image, float[] spos) {
        if (image == null) {
            return;
        }
        if (image.bg == null) {
            return;
        }
    }

    /** 画像を3次元で描画する。 **/
    public void draw3DImage(HpLib_Image image, float x, float y, int flag, float zRotate)
    {
        if (image == null) return;
        if (image.bg == null) return;
        // Uses the whole texture and rotates about the centre.
        draw3DImage(image, 0, 0, image.bg.width, image.bg.height, x, y, 
                    flag, 0, 0, zRotate, HCENTER | VCENTER);
    }

    /** 3次元の描画をします **/
    public void draw3DImage(HpLib_Image image, float sx, float sy, float sw, float sh, 
                            float x, float y, int flag, float xRotate, float yRotate, float zRotate, int axisFlag)
    {
        if (image == null) return;
        if (image.bg == null) return;
    }

    public void draw3DImage(HpLib_Image image, float sx, float sy, float sw, float sh,
            float x, float y, int flag, float xRotate, float yRotate, float zRotate, int axisX, int axisY)
    {
        if (image == null) return;
        if (image.bg == null) return;
    }

    /** 画像の一部を描画する。 **/
    public void drawRegion(HpLib_Image image, int sx, int sy, int sw, int sh,
                           float x, float y, int flag)
    {
        if (image == null) return;
        if (image.bg == null) return;
        // Draws at the source region's size, so one texture pixel maps to one base unit.
        drawScaleRegion(image, sx, sy, sw, sh,
                   x,y,
                   sw, sh, flag);
    }

    /** drawImageの一部を拡大縮小して描画。 **/
    public void drawRelativeScaleRegion(HpLib_Image image, int sx, int sy, int sw, int sh,
                                        float x,float y, int flag,
                                        float bx, float by, float rscale)
    {
        if (image == null) return;
        if (image.bg == null) return;
        // Scales the position about (bx, by): bx = 100, x = 150 and rscale = 2 give x = 200; with
        // sw = 40 and HCENTER, x becomes 160.
        x = bx + (x-bx) * rscale;
        y = by + (y-by) * rscale;
        if ((flag & RIGHT)   != 0) x -= sw * rscale;
        if ((flag & BOTTOM)  != 0) y -= sh * rscale;
        if ((flag & HCENTER) != 0) x -= sw * rscale/2;
        if ((flag & VCENTER) != 0) y -= sh * rscale/2;
        // 相対座標が指定された以上、HCENTERなどは必要ない。
        flag &= 2147483647 ^ (RIGHT | BOTTOM | HCENTER | VCENTER);
        drawScaleRegion(image, sx, sy, sw, sh,
                   x, y,
                   sw * rscale, sh * rscale, flag);
    }

    /** drawImageの一部を拡大縮小して描画。 **/
    public void drawScaleRegion(HpLib_Image image, int sx, int sy, int sw, int sh,
                                float x, float y, float w, float h, int flag)
    {
        if (image == null) return;
        if (image.bg == null) return;
        if (!mat) return;
        setGraphicsColor(4);
        
        float kk = (nowColor[3] / 255f);
        Color color = new Color(kk * colorFilter_now[0], kk * colorFilter_now[1], kk * colorFilter_now[2], kk);
        // sx, sy, sw and sh are texture pixels measured from the top-left, because textcodeMesh
        // flips v.
        Rect _rect = GUIGetRect(x, y, w, h, flag);
        vertexs[0] = _rect.x + _rect.width; 
        vertexs[1] = _rect.y + _rect.height; 
        vertexs[2] = 0;
        vertexs[3] = _rect.x; 
        vertexs[4] = _rect.y + _rect.height; 
        vertexs[5] = 0;
        vertexs[6] = _rect.x + _rect.width; 
        vertexs[7] = _rect.y; 
        vertexs[8] = 0;
        vertexs[9] = _rect.x; 
        vertexs[10] = _rect.y; 
        vertexs[11] = 0;
        GUIVertex(12);

        textcodeMesh(image, sx, sy, sw, sh);
        float wk;
        if ((flag & HFLIP)!= 0) {
            wk = textcode[0]; textcode[0] = textcode[2]; textcode[2] = wk;
            wk = textcode[4]; textcode[4] = textcode[6]; textcode[6] = wk;
        }
        if ((flag & VFLIP)!= 0) {
            wk = textcode[0]; float wk1 = textcode[1];
            textcode[0] = textcode[4]; textcode[1] = textcode[5];
            textcode[4] = wk; textcode[5] = wk1;

            wk = textcode[2]; wk1 = textcode[3];
            textcode[2] = textcode[6]; textcode[3] = textcode[7];
            textcode[6] = wk; textcode[7] = wk1;
        }

        // 以下、GL
        mat.mainTexture = image.bg;
        GL.PushMatrix();
        mat.SetPass(0);
        GL.LoadOrtho();
        GL.Begin(GL.TRIANGLE_STRIP);
        GL.Color(color);
        GL.TexCoord2(textcode[0],textcode[1]);
        GL.Vertex3(vertexs[0], vertexs[1], vertexs[2]);
        GL.TexCoord2(textcode[2],textcode[3]);
        GL.Vertex3(vertexs[3], vertexs[4], vertexs[5]);
        GL.TexCoord2(textcode[4],textcode[5]);
        GL.Vertex3(vertexs[6], vertexs[7], vertexs[8]);
        GL.TexCoord2(textcode[6],textcode[7]);
        GL.Vertex3(vertexs[9], vertexs[10], vertexs[11]);
        GL.End();
        GL.PopMatrix();
        mat.mainTexture = null; // これしないと、他のGUITextがおかしくなる
    }


    private bool isGroupDraw = false;
    private int groupX;
    private int groupY;
    private int groupW;
    private int groupH;
    /// <summary>
    /// Until freeGroup, HFLIP and VFLIP also mirror positions inside this rect in GUIGetRect and
    /// setDrawFlag; outside a group they flip only the texture.
    /// </summary>
    public void setGroup(int x, int y, int w, int h) {
        isGroupDraw = true;
        groupX = x;
        groupY = y;
        groupW = w;
        groupH = h;
    }
    public void freeGroup() {
        isGroupDraw = false;
    }

    /** 文字列を描画する。flagは原点位置　 **/
    public void drawString(string str, float x, float y, int flag) {
        // Strcmp returns false for equal strings, so an empty string returns here; null is checked
        // first because Strcmp would throw on it.
        if (str == null || !Strcmp(str, string.Empty)) return;

        float _rnow = (this.nowColor[0] / 255f);
        float _gnow = (this.nowColor[1] / 255f);
        float _bnow = (this.nowColor[2] / 255f);
        float _anow = (this.nowColor[3] / 255f);
        myGUIStyle.normal.textColor = new Color(_rnow, _gnow, _bnow, _anow);
        // Scales the font with the GUI width: baseWidth 1000 and _GUIscale 1.5 give 1500, and
        // fontSize 24 gives 1500 × 24 / 500 = 72, with the result truncated.
        myGUIStyle.fontSize = (int)(GUIGetRect_w() * this.fontSize / 500f);
        // Measured after the size is set, so the anchor offsets use the size actually drawn.
        int w = stringWidth(str);
        int h = stringHeight(str);
        this.img_dx = x;
        this.img_dy = y;
        this.img_dw = w;
        this.img_dh = h;
        // moziFlag keeps the measured width and height unscaled, since they are already GUI
        // pixels; only the position is scaled.
        Rect rect = GUIGetRect(this.img_dx, this.img_dy, this.img_dw, this.img_dh, flag, true);
        GUI.Label(rect, str, myGUIStyle);
        return;
    }
    public void draw3DString(string str, float x, float y, int flag, float zRotate) {}

    // 描画領域をx,y,w,h内にする
    public void clipRect(int x, int y, int w, int h)
    {

    }
    // クリップ解除
    public void clearClip() {
    }

    // ワールド変換を設定する
    private void setOrth_and_Translate(float w, float h) {
    }

    public float getAddX() {
        // The translation is multiplied by scale, which fastInit leaves at 1.
        return nowAddX * scale;
    }
    public float getAddY() {
        return nowAddY * scale;
    }

    public void drawAlphaImage(HpLib_Image image, float x, float y, int flag, int alpha) {
        // Afterwards alpha is set to 255, not to its value before the call.
        setAlpha(alpha);
        drawScaleImage(image, x, y, image.bg.width, image.bg.height, flag);
        setAlpha(255);
    }

    public void braindLeftRight() {
        // Paints black over the left and right letterbox margins, extending 20 units further
        // outward; the current colour is left black.
        if (orgX > 0) {
            setColor(0,0,0);
            fillRect(-orgX - 20, 0, orgX + 20, screenHeight);
            fillRect(baseWidth, 0, orgX + 20, screenHeight);
        }
    }
    public void braindTopBotton() {
        // Does the same as braindLeftRight for the top and bottom margins.
        if (orgY > 0) {
            setColor(0,0,0);
            fillRect( 0, -orgY - 20, screenWidth, orgY + 20);
            fillRect(0, baseHeight, screenWidth, orgY + 20);
        }
    }

    private float returnAspct() {
        return (float)screenWidth / screenHeight;
    }
    public void Set3DCamera(float cameraX, float cameraY, float cameraZ, float LookX, float LookY, float LookZ) {
    }
    public void Reset3DCamera() {
    }

    public float returnscale() {
        return scale;
    }
    public void clear_3D() {
    }

    protected const int D_TRIANGLES = 5;
    /// <summary>
    /// Follows the same two coordinate paths as drawLine, for three points.
    /// </summary>
    public void drawTraiangles(int x1, int y1, int x2, int y2, int x3, int y3){
        if (GUIGLFLag) {
            Rect _r1 = GUIGetRect(x1, y1, 0, 0, LEFT | TOP);
            Rect _r2 = GUIGetRect(x2, y2, 0, 0, LEFT | TOP);
            Rect _r3 = GUIGetRect(x3, y3, 0, 0, LEFT | TOP);
            vertexs[0] = _r1.x; 
            vertexs[1] = _r1.y;
            vertexs[2] = 0;
            vertexs[3] = _r2.x; 
            vertexs[4] = _r2.y;
            vertexs[5] = 0;
            vertexs[6] = _r3.x; 
            vertexs[7] = _r3.y;
            vertexs[8] = 0;
        } else {
            vertexs[0] = x1; 
            vertexs[1] = y1;
            vertexs[2] = 0;
            vertexs[3] = x2; 
            vertexs[4] = y2;
            vertexs[5] = 0;
            vertexs[6] = x3; 
            vertexs[7] = y3;
            vertexs[8] = 0;
        }
        this.drawGraphic(D_TRIANGLES, 9);

    }

    private bool Strcmp(string moji1, string moji2) {
        // Returns true only when the strings differ, the inverse of Equals.
        if (moji1.Equals(moji2)) {
            return false;
        }else{
            return true;
        }
    }

    // 以下、GUI
    private Vector2 _offset;
    private float _GUIscale;
    /// <summary>
    /// _GUIscale starts at 0, so every size and scaled position collapses until this is called.
    /// </summary>
    public void SetGUIView(float _x, float _y, float _scal) {
        _offset.x = _x;
        _offset.y = _y;
        _GUIscale = _scal;
    }
    /** GUIの座標系に拡大・縮小します **/
    public Rect GUIGetRect(float _x, float _y, float _w, float _h, int flag){
        return GUIGetRect(_x, _y, _w, _h, flag, false);
    }
    /// <summary>
    /// Offset (100, 0), scale 2, nowAddX 10, x = 50, w = 40 and RIGHT give rect x 210, w 80, and a
    /// result x of 130.
    /// </summary>
    public Rect GUIGetRect(float _x, float _y, float _w, float _h, int flag, bool moziFlag){ 
        if (isGroupDraw) {
            if ((flag & HFLIP) != 0) {
                _x = groupX + groupW - (_x - groupX) - _w;
            }
            if ((flag & VFLIP) != 0) {
                _y = groupY + groupH - (_y - groupY) - _h;
            }
        }

        Rect _rect = new Rect( _offset.x + (_x * _GUIscale) + nowAddX, _offset.y + (_y * _GUIscale) + nowAddY, (_w * _GUIscale), (_h * _GUIscale) );
        float _x1;
        float _y1;
        float _w1;
        float _h1;
        if (moziFlag) {
            _x1 = _rect.x;
            _y1 = _rect.y;
            _w1 = _w;
            _h1 = _h;
        } else {
            _x1 = _rect.x;
            _y1 = _rect.y;
            _w1 = _rect.width;
            _h1 = _rect.height;
        }
        if ((flag & RIGHT)   != 0) _x1 -= _w1;
        if ((flag & BOTTOM)  != 0) _y1 -= _h1;
        if ((flag & HCENTER) != 0) _x1 -= _w1/2f;
        if ((flag & VCENTER) != 0) _y1 -= _h1/2f;
        return new Rect(_x1, _y1, _w1, _h1);
    }
    /// <summary>
    /// 文字列用スケール変換（幅・高さは変換しない）
    /// </summary>
    public Rect GUIGetStringRect(float _x, float _y, float _w, float _h, int flag){ 
        // Follows the moziFlag path of GUIGetRect but without group mirroring.
        Rect _rect = new Rect( _offset.x + (_x * _GUIscale) + nowAddX, _offset.y + (_y * _GUIscale) + nowAddY, (_w * _GUIscale), (_h * _GUIscale) );
        float _x1 = _rect.x;
        float _y1 = _rect.y;
        float _w1 = _w;
        float _h1 = _h;

        if ((flag & RIGHT)   != 0) _x1 -= _w1;
        if ((flag & BOTTOM)  != 0) _y1 -= _h1;
        if ((flag & HCENTER) != 0) _x1 -= _w1/2f;
        if ((flag & VCENTER) != 0) _y1 -= _h1/2f;
        return new Rect(_x1, _y1, _w1, _h1);
    }

    public float GUIGetRect_w(){
        // The base width expressed in GUI pixels.
        return baseWidth * _GUIscale;
    }

    public Rect GUIGetRect(Rect rect){
        return GUIGetRect(rect.x, rect.y, rect.width, rect.height, LEFT | TOP, false);
    }

    public float GUIGetRect_w(float _w){
        return _w * _GUIscale;
    }
    public float GUIGetRectStr_Notw(string _w){
        // Converts a measured GUI width back to base units; the result is infinite while _GUIscale
        // is 0.
        float _wk = stringWidth(_w);
        return _wk / _GUIscale;
    }

    // GUIにおけるベクトルのスケール変換
    private void GUIVertex(int elementNumber){
        // Converts all four vertex slots, including ones the current shape does not use. x is
        // divided by Screen.width and y is flipped then divided: on a 1920×1080 screen, (960, 270)
        // becomes (0.5, 0.75).
        int i = 0;
        float wk;
        for(; i < 12; i+=3){
            wk = vertexs[i + 0];
            vertexs[i + 0] = wk / Screen.width;
        }
        for (i = 1; i < 12; i+=3) {
            wk = Screen.height - vertexs[i + 0];
            vertexs[i + 0] = wk / (float)Screen.height;
        }
    }
    // scale:1
    private void vertextHanten(int elementNumber)
    {
        // Adds the letterbox offset, then divides by baseWidth and screenHeight. With baseWidth
        // 960, orgX 0, screenHeight 720 and orgY 90, (480, 90) becomes (0.5, 0.75).
        int i = 0;
        float wk;
        for (; i < elementNumber; i += 3) {
            wk = vertexs[i + 0] + orgX;
            vertexs[i + 0] = wk / baseWidth;
        }
        for (i = 1; i < elementNumber; i += 3) {
            wk = screenHeight - vertexs[i + 0] - orgY;
            vertexs[i + 0] = wk / (float)screenHeight;
        }
    }

    private void textcodeMesh(HpLib_Image image, float sx, float sy, float sw, float sh){
        // Corner order matches the quad vertices: bottom-right, bottom-left, top-right, top-left,
        // and v is flipped because texture v runs upward. A 256×256 texture with region (0, 0, 64,
        // 32) gives corner 0 = (0.25, 0.875) and corner 3 = (0, 1).
        textcode[0] = (sx + sw) / image.bg.width;
        textcode[1] = 1-((sy + sh) / image.bg.height);
        textcode[2] = (sx       ) / image.bg.width;
        textcode[3] = 1-((sy + sh) / image.bg.height);
        textcode[4] = (sx + sw) / image.bg.width;
        textcode[5] = 1-((sy     ) / image.bg.height);
        textcode[6] = (sx       ) / image.bg.width;
        textcode[7] = 1-((sy     ) / image.bg.height);
    }

    public void allResetString(){

    }
}
