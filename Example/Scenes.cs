// The scenes and prefabs that the engine's editor would hold, built as the inspector would wire
// them. The art is missing: sprites are blank and clips are silent, with a name and a length.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the prefabs and scene builders the game expects and registers them with Engine by name;
/// scenes are delegates, so each run of Level or Thanks builds a new set of objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// One level a line: P power gear (clicked), A auto-rotating power gear, C clockwise power gear,
    /// F free gear, each with size s or b and a position; R rack with its direction (up, down, left,
    /// right) and position; L light point; W light point with a light line towards (tx, ty).
    /// </summary>
    private static readonly string[] levels =
    {
        "P s 0 0 | L 0.8 0",
        "P s 0 0 | F s 1 0 | L 1.8 0",
        "C b 0 0 | F s 1.5 0 | L 2.3 0",
        "A s 0 0 | L 0 0.8 | P s 3 0 | L 3.8 0",
        "P s 0 0 | F s 1 0 | F s 2 0 | L 2.8 0",
        "R right -2 0.9 | F s 0 0 | L 0 -0.8",
        "P s 0 0 | W 0.8 0 0.8 2",
        "P s 0 0 | L -0.8 0 | P s 3 0 | L 3.8 0",
        "P s 0 0 | F b 1.5 0 | L 2.8 0",
        "C s 0 0 | F b 1.5 0 | F s 3 0 | L 3.8 0 | L -0.8 0",
        "R left 2 -0.9 | F s 0 0 | L 0 0.8",
        "R up 0.9 -2 | F s 0 0 | L -0.8 0",
        "R down -0.9 2 | F s 0 0 | L 0.8 0",
        "A b 0 0 | F s 1.5 0 | L 1.5 0.8 | P s 4 0 | W 4.8 0 4.8 -2",
        "R right -2 -0.9 | F s 0 0 | F s 0 1 | L 0 1.8 | P s 3 0 | L 3.8 0",
    };

    public static void Register()
    {
        // The two objects returned here are shared by every load of LoadLevel, since the scene
        // lambda captures them.
        GameObject levelUI = Engine.Prefab(LevelUI);
        GameObject music = Engine.Prefab(Music);
        // Two track sets are registered as the resources BGMObj0 and BGMObj1, and each builder
        // closes over its own index string.
        Engine.RegisterResource("BGMObj0", Engine.Prefab(() => MusicTracks("0")));
        Engine.RegisterResource("BGMObj1", Engine.Prefab(() => MusicTracks("1")));

        Engine.RegisterScene("LoadLevel", () =>
        {
            LoadLevel loadLevel = new GameObject("LoadLevel").AddComponent<LoadLevel>();
            loadLevel.UIObj = levelUI;
            loadLevel.audioManagerObj = music;
        });
        for (int i = 0; i < levels.Length; i++)
        {
            // The copy gives each lambda its own layout; capturing levels[i] would read i after
            // the loop ends, when it equals levels.Length and is out of range.
            string layout = levels[i];
            // Scene names are one-based: levels[0] becomes Level_1, and the last of the 15 entries
            // becomes Level_15.
            Engine.RegisterScene("Level_" + (i + 1), () => Level(layout));
        }
        Engine.RegisterScene("ThanksTapTap", Thanks);
    }

    /// <summary>
    /// Every object starts at z = 0 with the given tag; a null parent passes null to SetParent
    /// through the ?. operator.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject o = new GameObject(name);
        o.tag = tag;
        o.transform.position = new Vector3(x, y, 0);
        o.transform.SetParent(parent?.transform);
        return o;
    }

    private static Text MakeText(string name, GameObject parent, string text)
    {
        Text component = Make(name, parent).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// The listener is persistent and carries its arguments, so each store button calls the same
    /// method with its own index.
    /// </summary>
    private static GameObject MakeButton(string name, GameObject parent, Delegate call, params object[] arguments)
    {
        GameObject button = Make(name, parent);
        button.AddComponent<Button>().onClick.AddPersistentListener(call, arguments);
        return button;
    }

    private static AudioSource MakeSource(GameObject o, string clipName, float length)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        // A null clip name leaves the source without a clip; otherwise it gets a named clip of the
        // given length.
        source.clip = clipName == null ? null : new AudioClip(clipName, length);
        return source;
    }

    private static GameObject LevelUI()
    {
        GameObject root = Make("LevelUI", null, tag: "ChangeLevelUI");
        LevelChange levelChange = root.AddComponent<LevelChange>();
        MakeSource(root, "click", 0.2f);

        levelChange.BGImage = Make("BGImage", root).AddComponent<Image>();
        levelChange.BGImage.color = new Color(0, 0, 0, 0);
        levelChange.showLevelText = MakeText("LevelText", root, "");
        InputField input = Make("LevelInput", root).AddComponent<InputField>();
        // The chained assignment makes the field's display and levelChange.inputLevelText the same
        // Text object.
        input.textComponent = levelChange.inputLevelText = MakeText("LevelInputText", input.gameObject, "");
        // The casts to Action, Action<int> and Action<bool> here and below give the method group a
        // concrete delegate type, which it needs before it can be passed as a Delegate.
        input.onValueChanged.AddPersistentListener((Action)levelChange.LevelTextChange);
        levelChange.btnNextObj = MakeButton("Next", root, (Action)levelChange.GoNextLevel);
        levelChange.btnBackObj = MakeButton("Back", root, (Action)levelChange.GoBackLevel);
        levelChange.btnRestartObj = MakeButton("Restart", root, (Action)levelChange.RestartLevel);
        levelChange.gameNameObj = MakeText("GameName", root, SDKConst.GameName).gameObject;

        GameObject originalPanel = Make("Original", root);
        Original original = originalPanel.AddComponent<Original>();
        // Button order sets the index each button passes, 0 to 3; the Setting links below use the
        // same order.
        string[] stores = { "Steam", "AppStore", "GooglePlay", "TapTap" };
        for (int i = 0; i < stores.Length; i++)
        {
            MakeButton(stores[i], originalPanel, (Action<int>)original.ClickToUrl, i);
        }
        originalPanel.SetActive(false);
        levelChange.originalUIObj = originalPanel;

        GameObject settingPanel = Make("Setting", root);
        Setting setting = settingPanel.AddComponent<Setting>();
        GameObject[] areas = new GameObject[4];
        Toggle[] toggles = new Toggle[4];
        // Tab i owns areas[i], and the assignments below rely on this order: Url, Level, Setting,
        // Contect.
        string[] tabs = { "Url", "Level", "Setting", "Contect" };
        for (int i = 0; i < tabs.Length; i++)
        {
            toggles[i] = Make("Toggle" + tabs[i], settingPanel).AddComponent<Toggle>();
            MakeText("Label", toggles[i].gameObject, tabs[i]);
            areas[i] = Make(tabs[i] + "Area", settingPanel);
            areas[i].SetActive(i == 0);
        }
        toggles[0].isOn = true;
        setting.toggleUrl = toggles[0];
        setting.toggleLevel = toggles[1];
        setting.toggleSetting = toggles[2];
        setting.toggleContect = toggles[3];
        setting.urlObj = areas[0];
        setting.chooseLevelObj = areas[1];
        setting.settingObj = areas[2];
        setting.contectObj = areas[3];
        for (int i = 0; i < stores.Length; i++)
        {
            MakeButton(stores[i] + "Link", areas[0], (Action<int>)setting.ClickToTurnTargetUrl, i);
        }
        setting.levelRootTran = Make("LevelGrid", areas[1]).transform;
        // The level item gets a Button, an Image and a Text child before it is deactivated, and
        // Setting keeps it in levelItem.
        setting.levelItem = Make("LevelItem", areas[1]);
        setting.levelItem.AddComponent<Button>();
        setting.levelItem.AddComponent<Image>();
        MakeText("Text", setting.levelItem, "");
        setting.levelItem.SetActive(false);
        setting.levelItemBGSpriteArr = new[] { new Sprite { name = "unlocked" }, new Sprite { name = "selected" }, new Sprite { name = "locked" } };
        MakeButton("Jump", areas[1], (Action)setting.ClickToJumpLevel);
        setting.musicSliderObj = Make("MusicSlider", areas[2]);
        setting.musicSliderObj.AddComponent<Slider>();
        setting.audioSliderObj = Make("AudioSlider", areas[2]);
        setting.audioSliderObj.AddComponent<Slider>();
        MakeText("Contact", areas[3], "Contact");
        MakeButton("Close", settingPanel, (Action)setting.ClickToClose);
        settingPanel.SetActive(false);
        // The button passes the stored true to SetActive, so it can only open the panel; Close
        // goes through ClickToClose.
        MakeButton("SettingButton", root, (Action<bool>)settingPanel.SetActive, true);

        GameObject reset = Make("Reset", root);
        NewBehaviourScript resetScript = reset.AddComponent<NewBehaviourScript>();
        resetScript.BGImage = levelChange.BGImage;
        // Unlike the other buttons, this listener is added with AddListener rather than as a
        // persistent one, and the script shares LevelChange's BGImage.
        reset.AddComponent<Button>().onClick.AddListener(resetScript.BtnClickTest);
        return root;
    }

    private static GameObject Music()
    {
        GameObject root = Make("AudioManager", null);
        BGMManager manager = root.AddComponent<BGMManager>();
        manager.longBGMSource = MakeSource(Make("BGSound", root, tag: "BGSound"), null, 0);
        manager.longBGMSource.loop = true;
        manager.randomBGMSource = MakeSource(Make("BGRandomSound", root, tag: "BGRandomSound"), null, 0);
        return root;
    }

    private static GameObject MusicTracks(string index)
    {
        BGMRandom tracks = Make("BGMObj" + index, null).AddComponent<BGMRandom>();
        tracks.BGMLongSound = new AudioClip("long" + index, 180);
        // For index "1", this gives a 180-length long clip "long1" and random clips "random1_1" to
        // "random1_3" of lengths 5, 6 and 7.
        tracks.BGMRandomSoundArr = Enumerable.Range(1, 3).Select(i => new AudioClip("random" + index + "_" + i, 4 + i)).ToArray();
        return tracks.gameObject;
    }

    /// <summary>
    /// Each level and the thanks screen get a camera tagged MainCamera that carries LevelManager;
    /// setUp fills its fields right after AddComponent.
    /// </summary>
    private static void Camera(Action<LevelManager> setUp)
    {
        GameObject camera = Make("Main Camera", null, tag: "MainCamera");
        camera.AddComponent<Camera>();
        setUp(camera.AddComponent<LevelManager>());
    }

    public static void Level(string layout)
    {
        // Lights are collected in layout order and handed to the camera's LevelManager only after
        // every part is built.
        List<GameObject> lights = new List<GameObject>();
        GameObject sound = Make("WinOrFailSound", null, tag: "WinOrFailSound");
        MakeSource(sound, null, 0);
        sound.AddComponent<WinOrFailSoundManager>().winOrFailClipArr = new[] { new AudioClip("fail", 1.5f), new AudioClip("win", 1.5f) };
        int count = 0;
        foreach (string part in layout.Split('|'))
        {
            string[] w = part.Trim().Split(' ');
            // Lights keep every number after the code, while gears and racks skip their size or
            // direction word: "F s 1.5 0" gives n = [1.5, 0] and "W 0.8 0 0.8 2" gives [0.8, 0,
            // 0.8, 2]; a word that is not a number makes float.Parse throw.
            float[] n = w.Skip(w[0] == "L" || w[0] == "W" ? 1 : 2).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            // Counting every part sets the names: in "P s 0 0 | L 0.8 0" the light is Light2, so
            // objects are named by their place in the layout.
            count++;
            if (w[0] == "L" || w[0] == "W")
            {
                GameObject light = Make("Light" + count, null, n[0], n[1], "LightPoint");
                light.AddComponent<CircleCollider2D>().radius = 0.3f;
                light.AddComponent<LightManager>();
                MakeSource(light, null, 0);
                if (w[0] == "W")
                {
                    // The line starts at its light as a child, while its target is a separate root
                    // object at (tx, ty).
                    GameObject line = Make("LightLine" + count, light, n[0], n[1], "LightLine");
                    line.AddComponent<LightLineMove>().targetTran = Make("LineTarget" + count, null, n[2], n[3]).transform;
                }
                lights.Add(light);
            }
            else if (w[0] == "R")
            {
                GameObject rack = Make("Rack" + count, null, n[0], n[1], "Rack");
                rack.AddComponent<CircleCollider2D>().radius = 0.5f;
                RackManager rackManager = rack.AddComponent<RackManager>();
                rackManager.moveFlag = true;
                // Any direction word other than up, down or left gives right.
                rackManager.moveDir = w[1] == "up" ? Vector2.up : w[1] == "down" ? Vector2.down : w[1] == "left" ? Vector2.left : Vector2.right;
            }
            else
            {
                GameObject gear = Make("Gear" + count, null, n[0], n[1], "Gear");
                GearManager gearManager = gear.AddComponent<GearManager>();
                // Every code other than F makes a power gear: A adds auto-rotation, C sets the
                // clockwise flag, and P sets neither.
                gearManager.gearType = w[0] == "F" ? GearType.free : GearType.power;
                gearManager.gearSize = w[1] == "b" ? GearSize.big : GearSize.small;
                gearManager.powerGearAutoRotateFlag = w[0] == "A";
                gearManager.powerGearClockWiseFlag = w[0] == "C";
                gearManager.audioClipArr = new[] { new AudioClip("press", 0.2f), new AudioClip("release", 0.2f) };
                // The collider radius follows size: 1 for big, 0.5 for small.
                gear.AddComponent<CircleCollider2D>().radius = w[1] == "b" ? 1 : 0.5f;
                MakeSource(gear, null, 0);
            }
        }
        // The camera comes last, so lights already holds every light point.
        Camera(levelManager => levelManager.allLightObj = lights.ToArray());
    }

    private static void Thanks()
    {
        // These placeholders stay on screen when no saved times exist, as ProgressTests checks.
        Text score = MakeText("ThanksScore", null, "Best time");
        Text total = MakeText("ThanksTotalTime", null, "Play time");
        Camera(levelManager =>
        {
            levelManager.thanksScoreText = score;
            levelManager.thanksTotalTimeText = total;
        });
        GameObject background = new GameObject("ScreenBG", typeof(RectTransform));
        ((RectTransform)background.transform).sizeDelta = new Vector2(16, 9);
        // The marker starts at (-8, -4.5), half of 16 by 9 in each direction from the origin,
        // which is the background's lower-left corner.
        GameObject marker = Make("EdgeMarker", null, -8, -4.5f);
        marker.AddComponent<MoveAndRotate>().screenBGTran = background.transform;
        AutoAdsorptiontoEdge edge = marker.AddComponent<AutoAdsorptiontoEdge>();
        // Going by EdgeMarkerTests, the marker moves while stopFlag is true and halts when it is
        // false; it starts heading up the left edge.
        edge.stopFlag = true;
        edge.moveDir = AutoAdsorptiontoEdge.MoveDirType.up;
    }
}
