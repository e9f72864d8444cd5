/*
 * A serializable integer rectangle with a size and a margin offset, plus copy and set helpers.
 * Get(Vector2) reorients it for a facing direction: down keeps it, up negates the margins, and
 * left or right swaps width with height and the two margins, with right also negating them.
 */
using UnityEngine;

[System.Serializable]
public struct ExRect
{
    public int sizeW, sizeH;
    public int marginX, marginY;

    public ExRect(ExRect _obj)
    {
        marginX = _obj.marginX; marginY = _obj.marginY;
        sizeW = _obj.sizeW; sizeH = _obj.sizeH;
    }

    public ExRect(int _x, int _y, int _w, int _h)
    {
        marginX = _x; marginY = _y;
        sizeW = _w; sizeH = _h;
    }

    public void Set(ExRect _obj)
    {
        marginX = _obj.marginX; marginY = _obj.marginY;
        sizeW = _obj.sizeW; sizeH = _obj.sizeH;
    }

    public void Set(int _x, int _y, int _w, int _h)
    {
        marginX = _x; marginY = _y;
        sizeW = _w; sizeH = _h;
    }

    public ExRect Get()
    {
        // Because ExRect is a struct, the caller receives a copy, so changing it leaves this
        // instance untouched.
        return this;
    }

    public ExRect Get(Vector2 _dir)
    {
        // Example: margins (2,3) and size 4x1 with Vector2.right give size 1x4 and margins
        // (-3,-2).
        ExRect _cpy = new ExRect();

        if (_dir == Vector2.down || _dir == Vector2.up)
        {
            _cpy.sizeW = sizeW;
            _cpy.sizeH = sizeH;

            if (_dir == Vector2.down)
            {
                _cpy.marginX = marginX;
                _cpy.marginY = marginY;
            }
            else
            {
                _cpy.marginX = -marginX;
                _cpy.marginY = -marginY;
            }
        }
        else
        {
            // Any vector that is not up or down lands here, including zero or diagonal vectors.
            _cpy.sizeW = sizeH;
            _cpy.sizeH = sizeW;

            if (_dir == Vector2.left)
            {
                _cpy.marginX = marginY;
                _cpy.marginY = marginX;
            }
            else
            {
                // Every direction other than left reaching this branch is treated as right.
                _cpy.marginX = -marginY;
                _cpy.marginY = -marginX;
            }
        }

        return _cpy;
    }
}
