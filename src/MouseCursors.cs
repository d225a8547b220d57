/*
 * Switches the hardware cursor among the textures given to SetMouseImgs, indexed by MouseType
 * value.
 */
using UnityEngine;

public class MouseCursors
{
    private UnityEngine.Object[] MouseImgs;

    private int nIndex = 0;
	
	
	// Use this for initialization
    public void SetMouseImgs(UnityEngine.Object[] mouseimgs)
    {

        MouseImgs = mouseimgs;
        initMouse();
	}




    /// <summary>
    /// Does nothing if the type is already current; the index must fall within the supplied array.
    /// </summary>
    public void ChangeMousesor(MouseType type) {
        int index = (int)type;

        if (nIndex != index)
        {
            Screen.showCursor = true;
            Cursor.SetCursor(MouseImgs[index] as Texture2D, Vector2.zero, CursorMode.Auto);
            nIndex = index;
        }
    }

    /// <summary>
    /// With no images, the cursor is left as it is.
    /// </summary>
    void initMouse()
    {
        if (MouseImgs == null)
        {
            return;
        }

        Cursor.SetCursor(MouseImgs[0] as Texture2D, Vector2.zero, CursorMode.Auto);
        nIndex = 0;
    }
}
