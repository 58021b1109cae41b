/*
 * While BGChangeFlag is set, fades a background image in or out. Alpha moves slowly over the first
 * half of the fade and fast over the second half, and the elapsed time is logged at the halfway
 * point and at the end. A button handler wipes all saved PlayerPrefs.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    public UnityEngine.UI.Image BGImage;//背景图片

    private bool BGChangeFlag = false;
    private bool showFlag = true;

    /// <summary>
    /// Alpha change per second: 0.8 for the half of the fade farther from the target, 2 for the
    /// half nearer to it.
    /// </summary>
    private const float colorChangeValue = 0.8f;
    private const float colorChangeValue2 = 2f;

    private float colorAlphaValue;

    private System.DateTime createTime = System.DateTime.Now;
    private System.DateTime nowTime = System.DateTime.Now;
    private System.TimeSpan timeSpanValue;

    void Start()
    {
      

    }

    // Update is called once per frame
    void Update()
    {

        if (BGChangeFlag)
        {
            if (showFlag)
            {
                if (BGImage.color.a >= 0.5f)
                {
                    // Example for a fade-in from alpha 0: 0.5/0.8 = 0.625 s to reach half, then
                    // 0.5/2 = 0.25 s to reach 1, about 0.875 s in total; fading out from 1 takes
                    // the same time.
                    colorAlphaValue = BGImage.color.a + colorChangeValue2 * Time.deltaTime;
                }
                else
                {
                    colorAlphaValue = BGImage.color.a + colorChangeValue * Time.deltaTime;
                    // Logged only on the frame that crosses 0.5 in the slow branch, because later
                    // frames take the fast branch above.
                    if (colorAlphaValue >= 0.5f)
                    {
                        // createTime is set only when the field is initialised, so every logged time
                        // is measured from when this component was created.
                        nowTime = System.DateTime.Now;
                        timeSpanValue = nowTime - createTime;
                        print(string.Format("show0 time:{0}", timeSpanValue.TotalMilliseconds));
                    }
                }

                // Overshoot past 1 is clamped before it is written, and clearing the flag stops
                // all further fading until the flag is set again.
                if (colorAlphaValue >= 1f)
                {
                    colorAlphaValue = 1f;
                    BGChangeFlag = false;

                    nowTime = System.DateTime.Now;
                    timeSpanValue = nowTime - createTime;
                    print(string.Format("show time:{0}", timeSpanValue.TotalMilliseconds));
                }
                
                BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);

                print(string.Format("show BGImage.color.a:{0},deltaTime:{1}", BGImage.color.a, Time.deltaTime));

            }
            else
            {
                if (BGImage.color.a <= 0.5f)
                {
                    colorAlphaValue = BGImage.color.a - colorChangeValue2 * Time.deltaTime;
                }
                else
                {
                    colorAlphaValue = BGImage.color.a - colorChangeValue * Time.deltaTime;
                    if (colorAlphaValue <= 0.5f)
                    {
                        nowTime = System.DateTime.Now;
                        timeSpanValue = nowTime - createTime;
                        print(string.Format("hide0 time:{0}", timeSpanValue.TotalMilliseconds));
                    }
                }
                
                if (colorAlphaValue <= 0f)
                {
                    colorAlphaValue = 0f;
                    BGChangeFlag = false;
                    BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);
                    print(string.Format("hide BGImage.color.a:{0},deltaTime:{1}", BGImage.color.a, Time.deltaTime));
                    // Once fully transparent, the image object is deactivated, so a later fade-in
                    // only becomes visible after that object is active again.
                    BGImage.gameObject.SetActive(false);
                    nowTime = System.DateTime.Now;
                    timeSpanValue = nowTime - createTime;
                    print(string.Format("hide time:{0}", timeSpanValue.TotalMilliseconds));
                }
                else
                {
                    BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);
                    print(string.Format("hide BGImage.color.a:{0},deltaTime:{1}", BGImage.color.a, Time.deltaTime));
                }
            }

        }


    }



    public void BtnClickTest() {

        // Removes every PlayerPrefs key and value for the app, not just those used by this
        // component, and this cannot be undone.
        PlayerPrefs.DeleteAll();

        print("DeleteAll Success");
    }

}
