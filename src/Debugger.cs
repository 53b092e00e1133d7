/*
 * A lazily made single instance whose DrawRect traces a rect's outline with four debug lines.
 */
using UnityEngine;

/// <summary>
/// Debug drawing of collision rects as four lines.
/// </summary>
public class Debugger {
    private static Debugger instance;

    public static Debugger Instance {
        get {
            if (instance == null) {
                instance = new Debugger();
            }
            return instance;
        }
    }

    public void DrawRect(Bounds rect, Color color) {
        Vector3 min = rect.min;
        Vector3 max = rect.max;
        // Lines run from min to bottom-right, max, top-left and back; both built corners take z 0.
        Debug.DrawLine(min, new Vector3(max.x, min.y, 0), color);
        Debug.DrawLine(new Vector3(max.x, min.y, 0), max, color);
        Debug.DrawLine(max, new Vector3(min.x, max.y, 0), color);
        Debug.DrawLine(new Vector3(min.x, max.y, 0), min, color);
    }
}
