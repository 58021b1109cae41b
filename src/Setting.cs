/*
 * Runs a settings panel with four tab toggles, store links, a level grid and two volume sliders.
 * Start builds one button per level, named by its number, and wires the toggles and sliders. Each
 * OnEnable pushes the stored volumes into the sliders and restyles the grid from GameInfo. A level
 * button's name is its level number: clicks parse it and UpdateLevelUI finds buttons by it.
 * Clicking an unlocked level marks it as chosen, and ClickToJumpLevel sets GameInfo.levelValue,
 * starts a quick fade-in, loads the LoadLevel scene and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Setting : MonoBehaviour
{
    //链接区域
    public Toggle toggleUrl;
    public Toggle toggleLevel;
    public Toggle toggleSetting;
    public Toggle toggleContect;
    public GameObject urlObj;
    public GameObject chooseLevelObj;
    public GameObject settingObj;
    public GameObject contectObj;

    private GameObject lastChooseToggleObj;
    private GameObject lastShowContentObj;

    public enum TargetUrlType
    {
        steam = 0,
        appstore = 1,
        googleplay = 2,
        taptap = 3,
    }

    //选关区域
    public Transform levelRootTran;
    public GameObject levelItem;
    /// <summary>
    /// Index 0 is an unlocked level, 1 the chosen level and 2 a locked level.
    /// </summary>
    public Sprite[] levelItemBGSpriteArr = new Sprite[3];
    private GameObject lastChooseLevelObj;

    //设置区域
    public GameObject musicSliderObj;
    public GameObject audioSliderObj;

    /// <summary>
    /// The level that the grid marks as chosen when it is built or reopened, then the last level
    /// button clicked.
    /// </summary>
    private int chooseLevel = 1;
    /// <summary>
    /// Unity calls OnEnable before Start on first activation, so this flag is still false on the
    /// first OnEnable and UpdateLevelUI skips the grid that does not exist yet.
    /// </summary>
    private bool createLevelFlag = false;

    private Color chooseToggleColor = new Color(0.86f, 0.54f, 0.33f);
    /// <summary>
    /// basicLevelTextColor is also used for the labels of unselected tabs.
    /// </summary>
    private Color basicLevelTextColor = new Color(0.6f, 0.6f, 0.6f);
    private Color choosedLevelTextColor = new Color(1, 1, 1);
    private Color lockedLevelTextColor = new Color(0.94f, 0.94f, 0.94f);

    private void Start()
    {
        InitUI();
    }

    private void OnEnable()
    {
        GameInfo.settingUIOpenFlag = true;

        SetMusicInfo();

        UpdateLevelUI();

        SDKManager.ShowSettingUI();
    }

    private void Update()
    {
    }

    private void InitUI()
    {
        InitChooseLevelUI();
        InitAllListening();

        AddSliderListening();
    }

    private void SetMusicInfo()
    {
        // Setting Slider.value fires onValueChanged when the value changes. On enables after
        // Start, this runs MusicSliderChange and AudioSliderChange, which write PlayerPrefs. On
        // the first enable the listeners are not attached yet.
        if (musicSliderObj != null)
        {
            musicSliderObj.GetComponent<Slider>().value = GameInfo.musicValue;
        }

        if (audioSliderObj != null)
        {
            audioSliderObj.GetComponent<Slider>().value = GameInfo.audioValue;
        }
    }

    private void InitChooseLevelUI()
    {
        if(levelItem != null && levelRootTran != null)
        {
            GameObject tempItem;
            Image tempItemImage;
            Text tempItemText;

            // For example, with levelMaxValue 5, levelValue 2 and playerMaxActivedLevelValue 3,
            // buttons 1 and 3 are unlocked, 2 is chosen, and 4 and 5 are locked. The current level
            // is checked first, so it looks chosen even when it lies above the unlocked maximum.
            for(int i = 1; i <= GameInfo.levelMaxValue; i++)
            {
                tempItem = GameObject.Instantiate(levelItem);
                // The name must be exactly the number, because UpdateLevelUI and
                // ClickToChooseLevel rely on it.
                tempItem.name = "" + i;
                tempItem.transform.SetParent(levelRootTran);

                tempItemImage = tempItem.GetComponent<Image>();
                tempItemText = tempItem.transform.Find("Text").GetComponent<Text>();

                tempItemText.text = "" + i;

                if(i == GameInfo.levelValue)
                {
                    tempItemImage.sprite = levelItemBGSpriteArr[1];
                    tempItemText.color = choosedLevelTextColor;
                    lastChooseLevelObj = tempItem;
                    chooseLevel = i;
                }
                else if(i > GameInfo.playerMaxActivedLevelValue)
                {
                    tempItemImage.sprite = levelItemBGSpriteArr[2];
                    tempItemText.color = lockedLevelTextColor;
                }
                else
                {
                    tempItemImage.sprite = levelItemBGSpriteArr[0];
                    tempItemText.color = basicLevelTextColor;
                }

                // Every button shares this one handler, which finds out which button was clicked
                // through the EventSystem's selected object.
                tempItem.GetComponent<Button>().onClick.AddListener(ClickToChooseLevel);

                tempItem.SetActive(true);
            }

            createLevelFlag = true;
        }
    }

    private void UpdateLevelUI()
    {
        if (!createLevelFlag)
        {
            return;
        }

        GameObject tempItem;
        Image tempItemImage;
        Text tempItemText;

        for (int i = 1; i <= GameInfo.levelMaxValue; i++)
        {
            // Find returns the first child with that name, so another child named like a number
            // would be restyled instead.
            tempItem = levelRootTran.Find("" + i).gameObject;
            tempItemImage = tempItem.GetComponent<Image>();
            tempItemText = tempItem.transform.Find("Text").GetComponent<Text>();

            // If levelValue is not in 1..levelMaxValue, for example 0, no button gets the chosen
            // style and chooseLevel keeps its earlier value.
            if (i == GameInfo.levelValue)
            {
                tempItemImage.sprite = levelItemBGSpriteArr[1];
                tempItemText.color = choosedLevelTextColor;
                lastChooseLevelObj = tempItem;
                chooseLevel = i;
            }
            else if (i > GameInfo.playerMaxActivedLevelValue)
            {
                tempItemImage.sprite = levelItemBGSpriteArr[2];
                tempItemText.color = lockedLevelTextColor;
            }
            else
            {
                tempItemImage.sprite = levelItemBGSpriteArr[0];
                tempItemText.color = basicLevelTextColor;
            }
        }
    }

    private void InitAllListening()
    {
        if(toggleUrl != null)
        {
            toggleUrl.onValueChanged.AddListener(ToggleUrlChangeValue);
        }

        if (toggleLevel != null)
        {
            toggleLevel.onValueChanged.AddListener(ToggleLevelChangeValue);
        }

        if (toggleSetting != null)
        {
            toggleSetting.onValueChanged.AddListener(ToggleSettingChangeValue);
        }

        if (toggleContect != null)
        {
            toggleContect.onValueChanged.AddListener(ToggleContectChangeValue);
        }
    }

    public void ClickToClose()
    {
        GameInfo.PlayClickAudio();

        // Deactivating the panel lets the next opening run OnEnable again, which refreshes the
        // sliders and the grid.
        gameObject.SetActive(false);

        GameInfo.settingUIOpenFlag = false;
    }

    public void ClickToTurnTargetUrl(int value)
    {
        GameInfo.PlayClickAudio();

        // Same mapping as Original.ClickToUrl; a value outside 0–3 opens the first store page
        // without an SDKManager jump call.
        TargetUrlType type = (TargetUrlType)value;
        
        string targetUrl = "https://store.steampowered.com/app/1054770/Gear/";

        switch (type)
        {
            case TargetUrlType.steam:
                targetUrl = "https://store.steampowered.com/app/1054770/Gear/";
                SDKManager.JumpToSteam();
                break;
            case TargetUrlType.appstore:
                targetUrl = "https://apps.apple.com/cn/app/id1438694210";
                SDKManager.JumpToAppstore();
                break;
            case TargetUrlType.googleplay:
                targetUrl = "https://play.google.com/store/apps/details?id=com.peldetro.gear";
                SDKManager.JumpToGoogle();
                break;
            case TargetUrlType.taptap:
                targetUrl = "https://www.taptap.com/app/145358";
                SDKManager.JumpToTapTap();
                break;
            default:
                break;
        }

        if (!string.IsNullOrEmpty(targetUrl))
        {
            Application.OpenURL(targetUrl);
        }
    }

    public void ClickToChooseLevel()
    {
        GameInfo.PlayClickAudio();

        // Depends on the clicked button being the current selection; int.Parse throws if its name
        // is not a number.
        GameObject btnObj = EventSystem.current.currentSelectedGameObject;
        print("ClickToChooseLevel btnObj:" + btnObj.name);

        // chooseLevel is stored even for a locked level, but the highlight is left unchanged and
        // ClickToJumpLevel rejects the level through the same bound check.
        chooseLevel = int.Parse(btnObj.name);
        if (chooseLevel <= GameInfo.playerMaxActivedLevelValue)
        {
            if (lastChooseLevelObj != null)
            {
                lastChooseLevelObj.GetComponent<Image>().sprite = levelItemBGSpriteArr[0];
                lastChooseLevelObj.transform.Find("Text").GetComponent<Text>().color = basicLevelTextColor;
            }

            lastChooseLevelObj = btnObj;
            lastChooseLevelObj.GetComponent<Image>().sprite = levelItemBGSpriteArr[1];
            lastChooseLevelObj.transform.Find("Text").GetComponent<Text>().color = choosedLevelTextColor;
        }
    }

    public void ClickToJumpLevel()
    {
        GameInfo.PlayClickAudio();

        if (chooseLevel <= GameInfo.playerMaxActivedLevelValue)
        {
            GameInfo.levelValue = chooseLevel;

            // The quick fade-in starts before the scene load, and ClickToClose then plays the
            // click sound a second time and clears settingUIOpenFlag.
            LoadLevel.LevelFinish();

            SceneManager.LoadSceneAsync("LoadLevel");

            ClickToClose();
        }
    }

    public void ToggleUrlChangeValue(bool flag)
    {
        // Each tab handler plays the click sound whenever its toggle turns on or off, colors its
        // label and shows or hides its content object to match.
        GameInfo.PlayClickAudio();

        if (toggleUrl != null)
        {
            toggleUrl.transform.Find("Label").GetComponent<Text>().color = flag ? chooseToggleColor : basicLevelTextColor; 
        }

        if (urlObj != null)
        {
            urlObj.SetActive(flag);
        }
    }
    public void ToggleLevelChangeValue(bool flag)
    {
        GameInfo.PlayClickAudio();

        if (toggleLevel != null)
        {
            toggleLevel.transform.Find("Label").GetComponent<Text>().color = flag ? chooseToggleColor : basicLevelTextColor; 
        }

        if (chooseLevelObj != null)
        {
            chooseLevelObj.SetActive(flag);
        }
    }
    
    public void ToggleSettingChangeValue(bool flag)
    {
        GameInfo.PlayClickAudio();

        if (toggleSetting != null)
        {
            toggleSetting.transform.Find("Label").GetComponent<Text>().color = flag ? chooseToggleColor : basicLevelTextColor; 
        }

        if (settingObj != null)
        {
            settingObj.SetActive(flag);
        }
    }

    public void ToggleContectChangeValue(bool flag)
    {
        GameInfo.PlayClickAudio();

        if (toggleContect != null)
        {
            toggleContect.transform.Find("Label").GetComponent<Text>().color = flag ? chooseToggleColor : basicLevelTextColor; 
        }

        if (contectObj != null)
        {
            contectObj.SetActive(flag);
        }
    }

    private void AddSliderListening()
    {
        if(musicSliderObj != null)
        {
            musicSliderObj.GetComponent<Slider>().onValueChanged.AddListener(MusicSliderChange);
        }

        if (audioSliderObj != null)
        {
            audioSliderObj.GetComponent<Slider>().onValueChanged.AddListener(AudioSliderChange);
        }
    }

    public void MusicSliderChange(float value)
    {
        print("MusicSliderChange value" + value);

        // The value is saved to PlayerPrefs before GameInfo applies it, and the same order is used
        // for the sound-effect slider below.
        PlayerPrefs.SetFloat(GameConst.gameMusicKey, value);

        GameInfo.ChangeMusicValue(value);
    }

    public void AudioSliderChange(float value)
    {
        print("AudioSliderChange value" + value);

        PlayerPrefs.SetFloat(GameConst.gameAudioKey, value);

        GameInfo.ChangeAudioValue(value);
    }
}
