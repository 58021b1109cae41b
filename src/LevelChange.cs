/*
 * A UI controller that is kept across scenes moves the game to the next or previous level or
 * restarts it. It does this by changing the shared GameInfo.levelValue and loading the "LoadLevel"
 * scene. It also fades a full-screen background image in or out and shows or hides the navigation
 * buttons from GameInfo progress values. Start publishes the instance through the static Instance,
 * which lets static code reach it. ChangeBGImage only arms a fade by setting the direction, the
 * rate pair and BGChangeFlag. Update then moves the alpha each frame until it reaches 1 or 0 and
 * clears the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelChange : MonoBehaviour
{
    /// <summary>
    /// none stops a running fade in Update at its current alpha, show fades alpha from 0 to 1, and
    /// hide fades from 1 to 0 and then deactivates the image.
    /// </summary>
    public enum BGShowType
    {
        none = 0,
        show = 1,
        hide = 2,
    }

    /// <summary>
    /// Selects which pair of rate constants ChangeBGImage copies into colorChangeValue and
    /// colorChangeValue2.
    /// </summary>
    public enum BGShowSpeed
    {
        normal = 0,
        quickly = 1,
    }

    public Text inputLevelText;
    public Image BGImage;
    public Text showLevelText;
    public GameObject btnNextObj;
    public GameObject btnBackObj;
    public GameObject btnRestartObj;
    public GameObject gameNameObj;
    public GameObject originalUIObj;

    public static LevelChange Instance { get; private set; }

    /// <summary>
    /// BGShowValue is the fade direction read by Update, and BGChangeFlag stays true only while a
    /// fade is in progress.
    /// </summary>
    private BGShowType BGShowValue = BGShowType.none;
    private bool BGChangeFlag = false;

    /// <summary>
    /// Alpha change per second; the first value of each pair applies to the half nearer the
    /// starting end and the second to the half nearer the target. A normal fade therefore takes
    /// about 0.5/0.55 + 0.5/1.5 ≈ 1.24 s, and a quick one 0.5/0.8 + 0.5/2 ≈ 0.875 s.
    /// </summary>
    private const float colorChangeNormalValue = 0.55f;
    private const float colorChangeNormalValue2 = 1.5f;
    private const float colorChangeQuicklyValue = 0.8f;
    private const float colorChangeQuicklyValue2 = 2f;

    /// <summary>
    /// Holds the next alpha between computing it and clamping it.
    /// </summary>
    private float colorAlphaValue = 0;
    private float colorChangeValue = colorChangeNormalValue;
    private float colorChangeValue2 = colorChangeNormalValue2;

    private void Start()
    {
        // Instance is only set here, so code that runs before this Start sees null.
        Instance = this;

        AchievementLogic.InitAchievementInfo();

        SDKManager.InitSDK();
    }

    private void Update()
    {
        // In Unity the Android back button also reports as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (BGChangeFlag)
        {
            switch (BGShowValue)
            {
                case BGShowType.none:
                    BGChangeFlag = false;
                    break;
                case BGShowType.show:
                    // Fade-in starts slowly and speeds up past half. For example, at normal speed
                    // with alpha 0.4 and deltaTime 0.02, the new alpha is 0.4 + 0.55 × 0.02 =
                    // 0.411.
                    if (BGImage.color.a >= 0.5f)
                    {
                        colorAlphaValue = BGImage.color.a + colorChangeValue2 * Time.deltaTime;
                    }
                    else
                    {
                        colorAlphaValue = BGImage.color.a + colorChangeValue * Time.deltaTime;
                    }

                    // Clamping keeps a large deltaTime from pushing alpha past 1, and it ends the
                    // fade.
                    if (colorAlphaValue >= 1)
                    {
                        colorAlphaValue = 1;
                        BGChangeFlag = false;
                    }

                    BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);
                    break;
                case BGShowType.hide:
                    // Fade-out mirrors fade-in: it runs slowly above 0.5 and fast at or below it.
                    if (BGImage.color.a <= 0.5f)
                    {
                        colorAlphaValue = BGImage.color.a - colorChangeValue2 * Time.deltaTime;
                    }
                    else
                    {
                        colorAlphaValue = BGImage.color.a - colorChangeValue * Time.deltaTime;
                    }

                    // On reaching 0 the image object is also deactivated, so it stops rendering
                    // until ChangeBGImage activates it again.
                    if (colorAlphaValue <= 0)
                    {
                        colorAlphaValue = 0;
                        BGChangeFlag = false;
                        BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);
                        BGImage.gameObject.SetActive(false);
                    }
                    else
                        BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, colorAlphaValue);
                    break;
                default:
                    BGChangeFlag = false;
                    break;
            }
        }
    }

    public void GoNextLevel()
    {
        // Next and Back share one sequence: mark the state change, hide the title, play the click,
        // change levelValue, request the LoadLevel scene and save.
        GameInfo.ChangeGameState(GameInfo.GameState.ChangeLevel);

        HideGameNameLogo();

        PlayUIAudio();

        // Advancing past levelMaxValue wraps to 0, which LoadLevel treats as the thanks screen
        // rather than a level scene.
        if (GameInfo.levelValue < GameInfo.levelMaxValue)
        {
            GameInfo.levelValue++;
        }
        else
        {
            GameInfo.levelValue = 0;
        }

        SceneManager.LoadSceneAsync("LoadLevel");

        // LoadSceneAsync returns at once, so the new levelValue is saved in the same frame, before
        // the next scene runs.
        GameInfo.SavePlayerNowLevelInfo();
    }

    public void GoBackLevel()
    {
        GameInfo.ChangeGameState(GameInfo.GameState.ChangeLevel);

        HideGameNameLogo();

        PlayUIAudio();

        // Going back from 1 reaches 0 (the thanks screen), and going back from 0 wraps to
        // levelMaxValue.
        if (GameInfo.levelValue > 0)
        {
            GameInfo.levelValue--;
        }
        else
        {
            GameInfo.levelValue = GameInfo.levelMaxValue;
        }

        SceneManager.LoadSceneAsync("LoadLevel");

        GameInfo.SavePlayerNowLevelInfo();
    }

    /// <summary>
    /// Replays the current levelValue through the LoadLevel scene; it saves nothing because the
    /// value does not change.
    /// </summary>
    public void RestartLevel()
    {
        GameInfo.ChangeGameState(GameInfo.GameState.ChangeLevel);

        HideGameNameLogo();

        PlayUIAudio();

        SceneManager.LoadSceneAsync("LoadLevel");
    }

    public void PlayUIAudio()
    {
        // Needs an AudioSource on this same GameObject.
        GetComponent<AudioSource>().Play();
    }

    public void LevelTextChange()
    {
        // Missing or empty text leaves levelValue as it is, and non-numeric text makes int.Parse
        // throw FormatException.
        if (inputLevelText != null && !string.IsNullOrEmpty(inputLevelText.text))
        {
            GameInfo.levelValue = int.Parse(inputLevelText.text);
        }
    }

    public void ChangeBGImage(BGShowType type, BGShowSpeed showSpeed = BGShowSpeed.normal)
    {
        // The speed is applied even for none, so it also changes the rate of a fade already
        // running.
        if (showSpeed == BGShowSpeed.normal)
        {
            colorChangeValue = colorChangeNormalValue;
            colorChangeValue2 = colorChangeNormalValue2;
        }
        else
        {
            colorChangeValue = colorChangeQuicklyValue;
            colorChangeValue2 = colorChangeQuicklyValue2;
        }

        switch (type)
        {
            case BGShowType.none:
                break;
            case BGShowType.show:
                BGImage.gameObject.SetActive(true);
                // Show and hide reset alpha to their starting end, so every fade starts from fully
                // clear or fully opaque whatever the current alpha is.
                BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, 0);
                BGChangeFlag = true;
                break;
            case BGShowType.hide:
                BGImage.gameObject.SetActive(true);
                BGImage.color = new Color(BGImage.color.r, BGImage.color.g, BGImage.color.b, 1);
                BGChangeFlag = true;
                break;
        }

        // For none the flag is left as it is, but Update then hits the none case and clears it,
        // which freezes a running fade.
        BGShowValue = type;
    }

    public void ShowLevelInfo(string levelInfo)
    {
        HideGameNameLogo();

        showLevelText.gameObject.SetActive(true);
        showLevelText.text = levelInfo;
    }

    public void HideUIObj()
    {
        showLevelText.gameObject.SetActive(false);
    }

    public void RefreshUIBtn()
    {
        // The title object is shown only on level 1.
        if (GameInfo.levelValue == 1)
        {
            gameNameObj.SetActive(true);
        }
        else
        {
            gameNameObj.SetActive(false);
        }

        // On level 1 the back button would lead to the thanks screen, so it is hidden until all
        // levels have been passed.
        if (GameInfo.levelValue == 1 && !GameInfo.playerPassAllLevelFlag)
        {
            btnBackObj.SetActive(false);
        }
        else
        {
            btnBackObj.SetActive(true);
        }

        // If the current level is above playerMaxActivedLevelValue, for example 0, neither branch
        // runs and the restart and next buttons keep their previous state.
        if (GameInfo.playerMaxActivedLevelValue > GameInfo.levelValue)
        {
            btnRestartObj.SetActive(false);
            btnNextObj.SetActive(true);
        }
        else if (GameInfo.playerMaxActivedLevelValue == GameInfo.levelValue)
        {
            if (GameInfo.playerPassAllLevelFlag)
            {
                btnRestartObj.SetActive(false);
                btnNextObj.SetActive(true);
            }
            else
            {
                btnRestartObj.SetActive(true);
                btnNextObj.SetActive(false);
            }
        }
    }

    private void HideGameNameLogo()
    {
        if (gameNameObj.activeSelf)
        {
            gameNameObj.SetActive(false);
        }
    }

    public void ShowOriginalUI()
    {
        if(originalUIObj != null)
        {
            originalUIObj.SetActive(true);
        }
    }
}
