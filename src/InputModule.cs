/*
 * Reads and moves the pointer through Input.mousePosition, dropping its z, and shows or hides the
 * cursor.
 */
using UnityEngine;

public static class InputModule
{
    public static Vector2 GetLocalCursorPos()
    {
        return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
    }

    public static void SetLocalCursorPos(Vector2 pos)
    {
        Input.mousePosition = new Vector3(pos.x, pos.y, 0);
    }

    public static void SetCursorVisible(bool visible)
    {
        Cursor.visible = visible;
    }
}
