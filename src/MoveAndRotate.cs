/*
 * Spins its object steadily and, while the AutoAdsorptiontoEdge component on the same object
 * reports stopFlag, slides it clockwise around the rectangle of a background UI element. Start
 * captures the four world-space corners of that rectangle once. Each Update rotates, then moves.
 * Whenever a step passes a corner, the object is snapped onto that corner and the shared moveDir
 * is switched to the next edge.
 */
using UnityEngine;

public class MoveAndRotate : MonoBehaviour
{
    public Transform screenBGTran;


    //边界定位点(坐标点)
    //左下
    private Vector3 leftDownVector3 = Vector3.zero;
    //左上
    private Vector3 leftUpVector3 = Vector3.zero;
    //右上
    private Vector3 rightUpVector3 = Vector3.zero;
    //右下
    private Vector3 rightDownVector3 = Vector3.zero;


    private AutoAdsorptiontoEdge autoAdsorptionToEdge;

    //移动速度
    private float moveSpeed;




    void Start()
    {
        Vector3[] corners = new Vector3[4];
        // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in that order, and
        // the four assignments below rely on it; the corners are never re-read, so resizing the
        // background leaves them stale.
        screenBGTran.GetComponent<RectTransform>().GetWorldCorners(corners);

        leftDownVector3 = corners[0];
        leftUpVector3 = corners[1];
        rightUpVector3 = corners[2];
        rightDownVector3 = corners[3];


        autoAdsorptionToEdge = this.GetComponent<AutoAdsorptiontoEdge>();
    }

    // Update is called once per frame
    void Update()
    {
        DoRotate();

        DoMove();
    }


    //沿着自身中心点自转
    private void DoRotate()
    {
        // 90 degrees per second about z, so one full turn takes four seconds regardless of frame
        // rate.
        this.transform.Rotate(new Vector3(0, 0, 90 * Time.deltaTime));

    }

    //沿着屏幕边沿运动
    private void DoMove()
    {
        if ( autoAdsorptionToEdge.stopFlag) 
        {
            // Ten world units per second; at 60 fps each frame moves about 0.17 units.
            moveSpeed = Time.deltaTime * 10;

            switch (autoAdsorptionToEdge.moveDir)
            {
                case AutoAdsorptiontoEdge.MoveDirType.up:
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + moveSpeed, this.transform.position.z);
                    // Only y is tested, so the snap to the top-left corner assumes the object is
                    // already on the left edge; each other case makes the same assumption for its
                    // own edge, testing a single coordinate.
                    if (this.transform.position.y >= leftUpVector3.y)
                    {
                        this.transform.position = leftUpVector3;
                        autoAdsorptionToEdge.moveDir = AutoAdsorptiontoEdge.MoveDirType.right;
                    }

                    break;
                case AutoAdsorptiontoEdge.MoveDirType.down:
                    this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - moveSpeed, this.transform.position.z);
                    if (this.transform.position.y <= rightDownVector3.y)
                    {
                        this.transform.position = rightDownVector3;
                        autoAdsorptionToEdge.moveDir = AutoAdsorptiontoEdge.MoveDirType.left;
                    }

                    break;
                case AutoAdsorptiontoEdge.MoveDirType.left:
                    this.transform.position = new Vector3(this.transform.position.x - moveSpeed, this.transform.position.y, this.transform.position.z);
                    if (this.transform.position.x <= leftDownVector3.x)
                    {
                        this.transform.position = leftDownVector3;
                        autoAdsorptionToEdge.moveDir = AutoAdsorptiontoEdge.MoveDirType.up;
                    }

                    break;
                case AutoAdsorptiontoEdge.MoveDirType.right:
                    this.transform.position = new Vector3(this.transform.position.x + moveSpeed, this.transform.position.y, this.transform.position.z);
                    if (this.transform.position.x >= rightUpVector3.x)
                    {
                        this.transform.position = rightUpVector3;
                        autoAdsorptionToEdge.moveDir = AutoAdsorptiontoEdge.MoveDirType.down;
                    }

                    break;

                default:
                    break;
            }
        }


    }
}
