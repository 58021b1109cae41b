/*
 * Picks one of two background-music prefabs shortly after the scene starts and keeps that copy
 * alive across scene loads. It then hands the copy the two audio sources, and its BGMRandom
 * component plays a long track on one and random clips on the other.
 */
using UnityEngine;
using System.Collections;

public class BGMManager : MonoBehaviour {

    public AudioSource longBGMSource;
    public AudioSource randomBGMSource;

    private GameObject targetBGMSoundObj;

    private const int longBGMCount = 2;//长音乐数量

    private int longBGMRandomIndex;//长音乐随机索引

	// Use this for initialization
	void Start () {

        StartCoroutine(WaitForLoadBGMObj(0.1f));

    }


    private System.Collections.IEnumerator WaitForLoadBGMObj(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        //根据进度选择播放的长曲子

        //10关进度以上进行随机
        if (GameInfo.playerMaxActivedLevelValue > 10)
        {
            // Integer Random.Range excludes its upper bound, so this yields 0 or 1; at progress 10
            // or below, index 0 is always used.
            longBGMRandomIndex = Random.Range(0, longBGMCount);
        }
        else {
            longBGMRandomIndex = 0;
        }

        targetBGMSoundObj = longBGMRandomIndex == 0 ? Resources.Load<GameObject>("BGMObj0") : Resources.Load<GameObject>("BGMObj1");

        if (targetBGMSoundObj != null)
        {
            GameObject tempObj = GameObject.Instantiate(targetBGMSoundObj);

            tempObj.name = "BGMRandomObj";
            GameObject.DontDestroyOnLoad(tempObj);


            BGMRandom bgmRandomScript = tempObj.GetComponent<BGMRandom>();

            //设置长音乐BGM
            bgmRandomScript.Init(longBGMSource, randomBGMSource);
        }

    }

}
