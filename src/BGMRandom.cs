/*
 * Drives two background-music sources. Init sets and starts the long clip on one, then a timer
 * refills the other with a random clip from the array whenever it falls silent. BGMManager calls
 * Init right after instantiating the prefab, and Unity defers Start until before the next frame,
 * so the sources are set before polling begins.
 */
using UnityEngine;
using System;

public class BGMRandom : MonoBehaviour {

    public AudioClip BGMLongSound;//长音乐
    public AudioClip[] BGMRandomSoundArr;//随机音乐

    private AudioSource longBGMSource;
    private AudioSource randomBGMSource;

    private int randomBGMCount;

    private int randomBGMRandomIndex;//随机音乐索引

    // Use this for initialization
    void Start () {
        randomBGMCount = BGMRandomSoundArr.Length;

        //定时循环检测
        InvokeRepeating("CheckRandomSourceState", 1, 2.0f);
    }

    public void Init(AudioSource longBGMSourceObj, AudioSource randomBGMSourceObj) {
        longBGMSource = longBGMSourceObj;
        randomBGMSource = randomBGMSourceObj;

        longBGMSource.clip = BGMLongSound;

        longBGMSource.Play();

    }

    // Update is called once per frame
    void Update () {

    }


    private void CheckRandomSourceState()
    {
        if (!randomBGMSource.isPlaying)
        {
            RandomBGMUpdateByRandom();
        }
    }


    //按照索引将歌曲循环播放
    private void RandomBGMUpdateByIndex() {

        try
        {
            if (randomBGMRandomIndex < randomBGMCount)
            {
                randomBGMSource.clip = BGMRandomSoundArr[randomBGMRandomIndex];
                randomBGMRandomIndex++;
            }
            else
            {
                randomBGMRandomIndex = 0;
                randomBGMSource.clip = BGMRandomSoundArr[randomBGMRandomIndex];
            }

            randomBGMSource.Play();
        }
        catch (Exception ex)
        {
            print(string.Format("[Exception]BGMRandom RandomBGMUpdateByIndex ex:{0}",ex.Message));
        }


    }

    //按照随机的方式进行播放
    private void RandomBGMUpdateByRandom()
    {

        try
        {
            // The exclusive upper bound keeps the index inside the array; with an empty array,
            // index 0 throws and the catch only logs it.
            randomBGMRandomIndex = UnityEngine.Random.Range(0, randomBGMCount);

            randomBGMSource.clip = BGMRandomSoundArr[randomBGMRandomIndex];

            randomBGMSource.Play();
        }
        catch (Exception ex)
        {

            print(string.Format("[Exception]BGMRandom RandomBGMUpdateByRandom ex:{0}", ex.Message));
        }
        
    }


}
