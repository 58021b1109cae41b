using UnityEngine;

/// <summary>
/// Edge marker settings, set in the scene. MoveAndRotate reads them and turns moveDir at each corner.
/// </summary>
public class AutoAdsorptiontoEdge : MonoBehaviour
{
    public enum MoveDirType
    {
        up,
        down,
        left,
        right,
    }

    /// <summary>
    /// 沿边移动标记
    /// </summary>
    public bool stopFlag;
    /// <summary>
    /// 当前移动方向
    /// </summary>
    public MoveDirType moveDir;
}
