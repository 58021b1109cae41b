/*
 * Moves a light-line object to the midpoint between its start position and targetTran once
 * DoLineMove turns movement on, then sets a finish flag and calls back once.
 */
using UnityEngine;

public class LightLineMove : MonoBehaviour {

    #region 回调函数结构
    public delegate void FinishMove();
    #endregion

    public Transform targetTran;
    /// <summary>
    /// 光线移动标记
    /// </summary>
    private bool lineMoveFlag;
    /// <summary>
    /// 目标位置
    /// </summary>
    private Vector2 tarPos = Vector2.zero;

    /// <summary>
    /// 光线移动完成后的回调
    /// </summary>
    private FinishMove onFinishMove;


    /// <summary>
    /// 光线移动完成标记
    /// </summary>
    private bool lineMoveFinishFlag;
    /// <summary>
    /// 光线移动完成标记
    /// </summary>
    public bool GetLineMoveFinishFlag
    {
        get
        {
            return lineMoveFinishFlag;
        }
    }


    /// <summary>
    /// The midpoint is fixed from both positions at start, so (0,0) and (4,2) give (2,1).
    /// </summary>
    void Start()
    {
        // 设置目标位置
        tarPos = new Vector2((targetTran.position.x + transform.position.x) / 2, (targetTran.position.y + transform.position.y) / 2);
    }

    void FixedUpdate()
    {
        // 判断是否需要移动
        if (lineMoveFlag)
        {
            // 开始移动
            if (Vector2.Distance(transform.position, tarPos) > 0.01f)
            {
                // Each fixed step covers 5% of the remaining distance, so the motion slows near
                // the end and finishes once within 0.01.
                transform.position = Vector2.Lerp(transform.position, tarPos, 0.05f);
            }
            else
            {
                lineMoveFlag = false;

                LineMoveFinish();
            }
        }
    }


    /// <summary>
    /// 设置光线移动(回调移动完成结果)
    /// </summary>
    /// <param name="flag">设置光线移动标记</param>
    /// <param name="finishMove">回调移动函数</param>
    public void DoLineMove(bool flag, FinishMove finishMove)
    {
        // Passing false pauses the movement, and every call replaces the callback.
        lineMoveFlag = flag;

        onFinishMove = finishMove;
    }

    /// <summary>
    /// 光线移动完成调用
    /// </summary>
    public void LineMoveFinish()
    {
        // This flag is never reset here.
        lineMoveFinishFlag = true;

        if (onFinishMove != null)
        {
            onFinishMove();
        }
    }
}
