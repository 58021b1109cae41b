using UnityEngine;

/// <summary>
/// Drives one rack. It moves along moveDir while moveFlag is set and the game state is Normal; free
/// gears that touch it read both.
/// </summary>
public class RackManager : MonoBehaviour
{
    /// <summary>
    /// 移动速度(每秒)
    /// </summary>
    private const float moveSpeed = 1;

    /// <summary>
    /// 移动方向(上,下,左,右)
    /// </summary>
    public Vector2 moveDir = Vector2.right;
    /// <summary>
    /// 齿条移动开关
    /// </summary>
    public bool moveFlag;

    /// <summary>
    /// 是否移动标记
    /// </summary>
    public bool GetMoveFlag
    {
        get
        {
            return moveFlag;
        }
    }
    /// <summary>
    /// 移动方向
    /// </summary>
    public Vector2 GetMoveDir
    {
        get
        {
            return moveDir;
        }
    }

    void FixedUpdate()
    {
        // 开启移动且处于正常游戏状态时,则移动
        if (moveFlag && (GameInfo.nowGameState == GameInfo.GameState.Normal))
        {
            transform.position = transform.position + (Vector3)(moveDir * moveSpeed * Time.fixedDeltaTime);
        }
    }
}
