/*
 * Plays a win or fail clip on the attached AudioSource, taken from winOrFailClipArr where index 1
 * is win and 0 is fail. A repeated call with the same outcome lets the running clip finish instead
 * of restarting it.
 */
using UnityEngine;

public class WinOrFailSoundManager : MonoBehaviour
{
    public AudioClip[] winOrFailClipArr;

    private bool lastWinFlag;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// For example, while the win clip is playing, another win call does nothing, but a fail call
    /// stops it and starts the fail clip. lastWinFlag starts as false.
    /// </summary>
    public void PlayFailOrWinAudio(bool winFlag)
    {
        if(GetComponent<AudioSource>().isPlaying && lastWinFlag != winFlag)
        {
            GetComponent<AudioSource>().Stop();
        }

        lastWinFlag = winFlag;

        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().clip = winFlag ? winOrFailClipArr[1] : winOrFailClipArr[0];

            GetComponent<AudioSource>().Play();
        }
    }
}
