using UnityEngine;

/// <summary>
/// 对象状态改变的回调
/// </summary>
public delegate void GameObjectStateChange(GameObject obj, bool flag);

/// <summary>
/// One light point. It is on while a turning gear touches it, and reports each change through the
/// callback that LevelManager hands it. A light line among its children runs before it reports on.
/// </summary>
public class LightManager : MonoBehaviour
{
    /// <summary>
    /// 光点状态改变的回调
    /// </summary>
    private GameObjectStateChange onStateChange;
    /// <summary>
    /// 点亮光点的齿轮
    /// </summary>
    private GameObject lightGearObj;

    public void InitLight(GameObjectStateChange stateChange)
    {
        onStateChange = stateChange;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == GameConst.tagGear)
        {
            bool rotateFlag = collision.gameObject.GetComponent<GearManager>().GetRotateFlag;

            // 旋转的齿轮点亮光点,点亮的齿轮停止时熄灭
            if (lightGearObj == null && rotateFlag)
            {
                lightGearObj = collision.gameObject;
                ChangeLight(true);
            }
            else if (collision.gameObject == lightGearObj && !rotateFlag)
            {
                lightGearObj = null;
                ChangeLight(false);
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject == lightGearObj)
        {
            lightGearObj = null;
            ChangeLight(false);
        }
    }

    private void ChangeLight(bool flag)
    {
        LightLineMove lightLine = null;
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == GameConst.tagLightLine)
            {
                lightLine = child.GetComponent<LightLineMove>();
            }
        }

        if (lightLine != null)
        {
            // 光线移动完成后才通知点亮
            lightLine.DoLineMove(flag, flag ? new LightLineMove.FinishMove(() => ReportLight(true)) : null);
        }

        if (lightLine == null || !flag)
        {
            ReportLight(flag);
        }
    }

    private void ReportLight(bool flag)
    {
        if (onStateChange != null)
        {
            onStateChange(gameObject, flag);
        }
    }
}
