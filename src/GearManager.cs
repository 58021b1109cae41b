/*
 * Drives a single gear in a 2D puzzle, turning it about its z axis at a speed whose size depends
 * on gear size and whose sign gives the direction. Power gears start either by themselves or on
 * one click. Free gears turn only while their trigger touches a moving driver, either a rotating
 * gear or a moving rack, and they turn opposite to a gear driver. A free gear keeps one driver at
 * a time in freeGearPowerObj and stops when that driver stops or leaves, while passiveObjList
 * keeps two free gears from driving each other. All turning pauses whenever GameInfo's state is
 * not Normal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clicks need a collider on the object, meshing needs a 2D trigger, and the sounds need an
/// AudioSource on the same object.
/// </summary>
public class GearManager : MonoBehaviour {

    // ---  齿轮对象逻辑  --- //

    #region 齿轮逻辑
    
    /// <summary>
    /// 大齿轮旋转角度
    /// </summary>
    private const float bigRotateAngle = 45;
    /// <summary>
    /// 小齿轮旋转角度
    /// </summary>
    private const float smallRotateAngle = 90;

    /// <summary>
    /// 旋转角度
    /// </summary>
    private float rotateAngle;
    /// <summary>
    /// 是否旋转标记
    /// </summary>
    [HideInInspector]
    public bool rotateFlag;

    /// <summary>
    /// Set per instance in the Inspector; this script tests only the power and free types and the
    /// small and big sizes.
    /// </summary>
    public GearType gearType;
    public GearSize gearSize;

    /// <summary>
    /// 动力齿轮顺时针旋转开关
    /// </summary>
    public bool powerGearClockWiseFlag = false;
    /// <summary>
    /// 动力齿轮的自动旋转开关
    /// </summary>
    public bool powerGearAutoRotateFlag;
    /// <summary>
    /// 唯一设置齿轮方向的对象
    /// </summary>
    [HideInInspector]
    public GameObject freeGearPowerObj;

    /// <summary>
    /// 音频对象数组(0:鼠标按下音效 1:鼠标弹出音效)
    /// </summary>
    public AudioClip[] audioClipArr;

    /// <summary>
    /// 受自由齿轮影响，被动转动的齿轮集[被动转动的齿轮不会赋值free引力齿轮,导致收到被动影响情况]
    /// </summary>
    [HideInInspector]
    public List<GameObject> passiveObjList = new List<GameObject>();



    /// <summary>
    /// 旋转角度
    /// </summary>
    public float GetRotateAngle
    {
        get
        {
            return rotateAngle;
        }
    }
    /// <summary>
    /// 是否旋转标记
    /// </summary>
    public bool GetRotateFlag
    {
        get
        {
            return rotateFlag;
        }
    }

    /// <summary>
    /// The speed's magnitude comes from the size. Only power gears take a direction from
    /// powerGearClockWiseFlag; other gears start positive, and free gears later get their sign from
    /// their driver.
    /// </summary>
    void Start()
    {
        // 按照齿轮类型和大小设置旋转角度
        switch (gearSize)
        {
            case GearSize.small:
                if (gearType == GearType.power)
                {
                    // Example: a small power gear with the flag set gets -90, and without it +90.
                    rotateAngle = powerGearClockWiseFlag ? -smallRotateAngle : smallRotateAngle;
                }
                else
                {
                    rotateAngle = smallRotateAngle;
                }
                break;
            case GearSize.big:
                if (gearType == GearType.power)
                {
                    rotateAngle = powerGearClockWiseFlag ? -bigRotateAngle : bigRotateAngle;
                }
                else
                {
                    rotateAngle = bigRotateAngle;
                }
                break;
            // Any other size leaves rotateAngle at 0, so the gear never visibly turns.
            default:
                break;
        }

        // 是动力齿轮并且开启动力齿轮自动旋转开关时
        if (gearType == GearType.power && powerGearAutoRotateFlag)
        {
            // An auto power gear turns from the first physics step, while a manual one waits for a
            // click.
            rotateFlag = true;
        }
    }
    
    void FixedUpdate()
    {
        // 开启转动且处于正常游戏状态时,则旋转
        if (rotateFlag && (GameInfo.nowGameState == GameInfo.GameState.Normal))
        {
            Rotate();
        }
    }

    /// <summary>
    /// 当鼠标在对象上按下
    /// </summary>
    void OnMouseDown()
    {
        // 当齿轮是动力齿轮并且自动的动力齿轮开关没打开时
        if (gearType == GearType.power && !powerGearAutoRotateFlag)
        {
            // 旋转标记为false(关闭)并且没有开启设置界面时
            if (!rotateFlag && !GameInfo.settingUIOpenFlag)
            {
                // 鼠标按下音效切换
                if (GetComponent<AudioSource>().isPlaying)
                {
                    // Stopping first lets the press sound restart even while the previous clip is
                    // still playing.
                    GetComponent<AudioSource>().Stop();
                }

                // Index 0 is the press sound; the release handler needs a second clip at index 1.
                GetComponent<AudioSource>().clip = audioClipArr[0];
                GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// 当鼠标在对象上弹起(必须同一个对象上)
    /// </summary>
    void OnMouseUpAsButton()
    {
        // 当齿轮是动力齿轮并且自动的动力齿轮开关没打开时
        if (gearType == GearType.power && !powerGearAutoRotateFlag)
        {
            // 旋转标记为false(关闭)并且没有开启设置界面时
            if (!rotateFlag && !GameInfo.settingUIOpenFlag)
            {
                // 点击一次则开启旋转标记
                ResetGear(true);

                // 鼠标弹起音效切换
                if (GetComponent<AudioSource>().isPlaying)
                {
                    // Both handlers require rotateFlag to be false, so once a gear is rotating,
                    // later clicks are ignored.
                    GetComponent<AudioSource>().Stop();
                }

                GetComponent<AudioSource>().clip = audioClipArr[1];
                GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// 重置齿轮是否旋转的标记
    /// </summary>
    public void ResetGear(bool flag)
    {
        // The single on/off switch for turning. Other gears read it through GetRotateFlag to
        // decide whether they are being driven.
        rotateFlag = flag;
    }

    /// <summary>
    /// 齿轮开始旋转
    /// </summary>
    public void Rotate()
    {
        // Each fixed step adds rotateAngle times the step length. For example, 90 * 0.02 = 1.8
        // degrees, so a small gear turns 90 degrees per second whatever the frame rate.
        transform.Rotate(0, 0, (rotateAngle * Time.fixedDeltaTime));
    }


    /// <summary>
    /// 在自由齿轮身上的特殊触发(牵涉排斥力齿轮或自由齿轮的可能性)
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        // 自由齿轮类型
        if (gearType == GearType.free)
        {
            // 触发的是齿轮时
            if (collision.gameObject.tag == GameConst.tagGear)
            {
                // 发生的齿轮类型判断
                {
                    // 当自由齿轮未赋值时
                    if (freeGearPowerObj == null)
                    {
                        // 被触发的齿轮对象为旋转的齿轮同时当前自由齿轮没受被动影响时
                        if (collision.gameObject.GetComponent<GearManager>().GetRotateFlag && !passiveObjList.Contains(collision.gameObject))
                        {
                            // 改变自己的旋转方向
                            if (collision.gameObject.GetComponent<GearManager>().rotateAngle > 0)
                            {
                                // Meshing gears turn opposite ways: a driver at +90 gives this
                                // gear its own magnitude with a negative sign, and a driver at 0
                                // or below gives a positive one.
                                rotateAngle = Mathf.Abs(rotateAngle) * -1;
                            }
                            else
                            {
                                rotateAngle = Mathf.Abs(rotateAngle);
                            }


                            // 开启自己齿轮的旋转
                            ResetGear(true);
                            // 赋值
                            freeGearPowerObj = collision.gameObject;


                            // 动力来源是自由齿轮时,添加受被动影响的齿轮(方面复位齿轮速度为0操作)
                            if (collision.gameObject.GetComponent<GearManager>().gearType == GearType.free)
                            {
                                // Registers this gear as driven by the free driver, so the driver
                                // rejects this gear as its own driver while both touch.
                                collision.gameObject.GetComponent<GearManager>().ChangePassiveObjList(1, gameObject);
                            }
                        }
                    }
                    else
                    {
                        // 如果赋值的齿轮和当前此次循环到的齿轮是一样时(并且没在旋转中),则置空(每个自由齿轮同时只有一个动力齿轮(/ = /))
                        if ((collision.gameObject == freeGearPowerObj) && !collision.gameObject.GetComponent<GearManager>().GetRotateFlag)
                        {
                            // If the driver still touches but has stopped, this gear stops too, so
                            // a stop spreads down a chain of free gears over the following physics
                            // steps.
                            ResetGear(false);

                            freeGearPowerObj = null;


                            // 动力来源是自由齿轮时,移除受被动影响的齿轮
                            if (collision.gameObject.GetComponent<GearManager>().gearType == GearType.free)
                            {
                                // Unregisters this gear so the former driver may later be driven
                                // by it.
                                collision.gameObject.GetComponent<GearManager>().ChangePassiveObjList(2, gameObject);
                            }
                        }
                    }
                }
            }
            // 触发的是推拉必时(未考虑吸引推拉必的应用值(日后有需求可加))
            else if (collision.gameObject.tag == GameConst.tagRack)
            {
                // 当自由齿轮未赋值时
                if (freeGearPowerObj == null)
                {
                    // 被触发的齿轮对象为旋转的齿轮(并且找到了旋转方向上的齿轮)时
                    if (collision.gameObject.GetComponent<RackManager>().GetMoveFlag && !passiveObjList.Contains(collision.gameObject))
                    {
                        // A moving rack drives this gear only if CheckGearToRackPosition accepts
                        // its direction; that call also sets this gear's sign.
                        RackManager tempRack = collision.gameObject.GetComponent<RackManager>();
                        // 进入齿轮啮合位置(上,下,左,右范围内)[位置与速度判断]
                        if (CheckGearToRackPosition(collision.gameObject.transform, tempRack.GetMoveDir))
                        {
                            ResetGear(true);

                            freeGearPowerObj = collision.gameObject;
                        }
                    }

                }
                else
                {
                    // 如果赋值的对象和当前此次循环到的齿轮是一样时(并且没在旋转中),则置空(每个自由齿轮同时只有一个动力齿轮(/ = /))
                    if ((collision.gameObject == freeGearPowerObj) && !collision.gameObject.GetComponent<RackManager>().GetMoveFlag)
                    {
                        // If the rack stops while still touching, the gear stops and releases it
                        // as driver.
                        ResetGear(false);

                        freeGearPowerObj = null;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 自由齿轮的被动列表集操作
    /// </summary>
    /// <param name="type">1:添加 2:移除</param>
    /// <param name="obj">对象类</param>
    public void ChangePassiveObjList(int type, GameObject obj)
    {
        // Type 1 adds without duplicates, type 2 removes if present, and any other value does
        // nothing.
        switch (type)
        {
            case 1:
                if (!passiveObjList.Contains(obj))
                {
                    passiveObjList.Add(obj);
                }
                break;
            case 2:
                if (passiveObjList.Contains(obj))
                {
                    passiveObjList.Remove(obj);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 当离开自由齿轮时
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        // Only free gears react, and only to their current driver leaving; other objects leaving
        // change nothing.
        if (gearType == GearType.free)
        {
            switch (collision.gameObject.tag)
            {
                case GameConst.tagGear:
                case GameConst.tagRack:
                    // 恢复自己的速度
                    {
                        // 如果离开的对象是当前的动力来源,则置空(每个自由齿轮同时只有一个动力齿轮(/ = /))
                        if (collision.gameObject == freeGearPowerObj)
                        {
                            ResetGear(false);

                            freeGearPowerObj = null;

                            // 动力来源是自由齿轮时,移除受被动影响的齿轮
                            if (collision.gameObject.tag == GameConst.tagGear && collision.gameObject.GetComponent<GearManager>().gearType == GearType.free)
                            {
                                collision.gameObject.GetComponent<GearManager>().ChangePassiveObjList(2, gameObject);
                            }
                        }
                    }
                    break;
            }
        }
    }
    #endregion


    #region 齿轮与推拉的啮合判断逻辑
    /// <summary>
    /// 判断齿轮与推拉啮合时的正确位置(需要带速度方向判断)
    /// </summary>
    /// <param name="targetTran">目标齿轮Transform</param>
    /// <param name="rackMoveDir">目标推拉必移动方向</param>
    private bool CheckGearToRackPosition(Transform targetTran, Vector2 rackMoveDir)
    {
        // For any direction other than up, down, left or right, such as a diagonal, it returns
        // false and leaves rotateAngle unchanged.
        bool _rightFlag = true;


        // 转动方向:上+齿轮向左,下+齿轮向右,左+齿轮向下,右+齿轮向上
        if (rackMoveDir == Vector2.up)
        {
            // Example: a rack moving up that lies to the right of the gear gives a positive angle;
            // the same rack on the left gives a negative one.
            if (targetTran.position.x > transform.position.x)
            {
                rotateAngle = Mathf.Abs(rotateAngle);
            }
            else
            {
                rotateAngle = Mathf.Abs(rotateAngle) * -1;
            }
        }
        else if (rackMoveDir == Vector2.down)
        {
            if (targetTran.position.x > transform.position.x)
            {
                rotateAngle = Mathf.Abs(rotateAngle) * -1;
            }
            else
            {
                rotateAngle = Mathf.Abs(rotateAngle);
            }
        }
        else if (rackMoveDir == Vector2.left)
        {
            // Horizontal racks compare y instead: a rack moving left above the gear gives a
            // positive angle.
            if (targetTran.position.y > transform.position.y)
            {
                rotateAngle = Mathf.Abs(rotateAngle);
            }
            else
            {
                rotateAngle = Mathf.Abs(rotateAngle) * -1;
            }
        }
        else if (rackMoveDir == Vector2.right)
        {
            if (targetTran.position.y > transform.position.y)
            {
                rotateAngle = Mathf.Abs(rotateAngle) * -1;
            }
            else
            {
                rotateAngle = Mathf.Abs(rotateAngle);
            }
        }
        else
        {
            _rightFlag = false;

            print(string.Format("[Error]GearManager CheckGearToRackPosition rackMoveDir:{0}", rackMoveDir));
        }


        return _rightFlag;
    }
    #endregion

}
