/*
 * This component runs in the intermediate "LoadLevel" scene. On first entry it creates the UI
 * prefab and the audio manager prefab, keeps them across scenes through static references and
 * DontDestroyOnLoad, and reuses them on later entries. It shows the level number, or "Thanks" for
 * level 0, starts the background fade-in and loads the target scene after 1.5 seconds. Its static
 * methods let other code reach the persistent LevelChange. LevelStart hides the label, refreshes
 * the buttons, fades the background out and runs an identity check. That check compares the
 * package identifier and then the MD5 hex of the first signing certificate, read through Android
 * Java calls, against fixed values, and reports on mismatch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    public GameObject UIObj;
    public GameObject audioManagerObj;

    /// <summary>
    /// These statics outlive scene loads, so later LoadLevel instances find them set and skip
    /// instantiating, which keeps a single copy of each prefab.
    /// </summary>
    private static GameObject btnUIObj;
    private static GameObject audioObj;
    
    private void Start()
    {
        if (UIObj != null)
        {
            if(btnUIObj == null)
            {
                btnUIObj = Instantiate(UIObj);

                DontDestroyOnLoad(btnUIObj);
            }
        }

        if (audioManagerObj != null)
        {
            if(audioObj == null)
            {
                audioObj = Instantiate(audioManagerObj);

                DontDestroyOnLoad(audioObj);
            }
        }
        
        // Requires btnUIObj to exist, meaning some LoadLevel instance had UIObj assigned;
        // otherwise this line throws NullReferenceException.
        if (GameInfo.levelValue != 0)
        {
            btnUIObj.GetComponent<LevelChange>().ShowLevelInfo(GameInfo.levelValue.ToString());
        }
        else
        {
            btnUIObj.GetComponent<LevelChange>().ShowLevelInfo("Thanks");
        }

        // The normal fade-in takes about 1.24 s, so it finishes within the 1.5 s wait before the
        // next scene is requested.
        ChangeBGImageColor(LevelChange.BGShowType.show, LevelChange.BGShowSpeed.normal);
        StartCoroutine(DelayLoadScene(1.5f));
    }

    private void Update()
    {

    }

    IEnumerator DelayLoadScene(float timeValue)
    {
        yield return new WaitForSeconds(timeValue);

        // Level 0 goes to the thanks scene. Any other value loads "Level_" plus the number, for
        // example 3 → "Level_3", and that scene must be in the build settings.
        if (GameInfo.levelValue == 0)
        {
            SceneManager.LoadSceneAsync("ThanksTapTap");
        }
        else
        {
            SDKManager.StartLevel(GameInfo.levelValue);

            SceneManager.LoadSceneAsync("Level_" + GameInfo.levelValue);
        }
    }

    public static void LevelStart()
    {
        // The label is hidden and the buttons refreshed before the background fades out, and the
        // identity check runs last.
        HideUIObj();
        RefreshUIBtn();
        GameInfo.FindAllAudioSource();
        ChangeBGImageColor(LevelChange.BGShowType.hide, LevelChange.BGShowSpeed.normal);

        TestInfo1();
    }

    private static void TestInfo1()
    {
        // The identifier test comes first, so the Java signature lookup only runs when the
        // identifier matches; either failing test leads to ShowOriginalUI.
        if(Application.identifier != "com.peldetro.gear")
        {
            ShowOriginalUI();
            return;
        }

        if(!CheckSignInfo())
        {
            ShowOriginalUI();
            return;
        }
    }

    private static void ShowOriginalUI()
    {
        // Reports the package identifier and version under the event name "piracy". It then shows
        // the alternative UI, or quits the application when no LevelChange instance has started
        // yet.
        Dictionary<string, string> paramsMap = new Dictionary<string, string>();
        paramsMap.Add("package", Application.identifier);
        paramsMap.Add("version", Application.version);

        SDKManager.StatisticsPiracyInfo("piracy", paramsMap);

        if (LevelChange.Instance != null)
        {
            LevelChange.Instance.ShowOriginalUI();
        }
        else
        {
            Application.Quit();
        }
    }

    private static void ChangeBGImageColor(LevelChange.BGShowType type, LevelChange.BGShowSpeed showSpeed)
    {
        // These three helpers log and do nothing, instead of throwing, when the persistent UI does
        // not exist.
        if (btnUIObj != null)
        {
            btnUIObj.GetComponent<LevelChange>().ChangeBGImage(type, showSpeed);
        }
        else
        {
            print(string.Format("[Error] LoadLevel ChangeBGImageColor btnUIObj is null,type:{0}",type));
        }
    }

    private static void HideUIObj()
    {
        if(btnUIObj != null)
        {
            btnUIObj.GetComponent<LevelChange>().HideUIObj();
        }
        else
        {
            print(string.Format("[Error] LoadLevel HideUIObj btnUIObj is null"));
        }
    }

    private static void RefreshUIBtn()
    {
        if (btnUIObj != null)
        {
            btnUIObj.GetComponent<LevelChange>().RefreshUIBtn();
        }
        else
        {
            print(string.Format("[Error] LoadLevel RefreshUIBtn btnUIObj is null"));
        }
    }

    public static void LevelFinish()
    {
        // A quick fade-in takes about 0.625 + 0.25 = 0.875 s.
        ChangeBGImageColor(LevelChange.BGShowType.show, LevelChange.BGShowSpeed.quickly);
    }

    private static bool CheckSignInfo()
    {
        // GetSignatureMD5Hash runs a second time when the first comparison fails. A null result,
        // meaning no signatures, matches neither value, so the method returns false.
        if(GetSignatureMD5Hash() == "fe15fec3463a21135021ef100b1c8f22" || GetSignatureMD5Hash() == "db7fda167f43404171db11a8b48a6dd5")
        {
            return true;
        }

        return false;
    }

    private static string GetSignatureMD5Hash()
    {
        AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass packageManagerClass = new AndroidJavaClass("android.content.pm.PackageManager");
        string packageName = currentActivity.Call<string>("getPackageName", new object[0]);
        // GET_SIGNATURES makes getPackageInfo fill the signatures array, and only its first entry
        // is hashed.
        int getSignaturesFlag = packageManagerClass.GetStatic<int>("GET_SIGNATURES");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager", new object[0]);
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] {
              packageName, 
              getSignaturesFlag });
        AndroidJavaObject[] signatures = packageInfo.Get<AndroidJavaObject[]>("signatures");
        if (signatures != null && signatures.Length > 0)
        {
            byte[] signatureBytes = signatures[0].Call<byte[]>("toByteArray", new object[0]);
            string signatureHash = GetSignValidString(signatureBytes);

            return signatureHash;
        }
        else
        {
            return null;
        }
    }

    private static string GetSignValidString(byte[] paramArrayOfByte)
    {
        AndroidJavaClass messageDigestClass = new AndroidJavaClass("java.security.MessageDigest");
        // An MD5 digest is 16 bytes, so ToHexString returns 32 hex characters.
        AndroidJavaObject messageDigest = messageDigestClass.CallStatic<AndroidJavaObject>("getInstance", new object[] {"MD5" });
        messageDigest.Call("update", new object[] {
              paramArrayOfByte });
        return ToHexString(messageDigest.Call<byte[]>("digest", new object[0]));
    }

    public static string ToHexString(byte[] paramArrayOfByte)
    {
        if (paramArrayOfByte == null)
        {
            return null;
        }
        // Returns null for null input and an empty string for an empty array.
        System.Text.StringBuilder hexBuilder = new System.Text.StringBuilder(2 * paramArrayOfByte.Length);
        int i = 0;
        for (; ; )
        {
            if (i >= paramArrayOfByte.Length)
            {
                return hexBuilder.ToString();
            }
            // Integer.toString with radix 16 gives lowercase hex without leading zeros, so a
            // single digit is padded. For example, 0x0A gives "a", which becomes "0a", and 0xF2
            // gives "f2". The 255 mask keeps the value in 0–255.
            string str = new AndroidJavaClass("java.lang.Integer")
                .CallStatic<string>("toString", new object[] {
            255 & paramArrayOfByte[i], 16 });
            if (str.Length == 1)
            {
                str = "0" + str;
            }
            hexBuilder.Append(str);
            i += 1;
        }
    }
}
