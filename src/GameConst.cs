using UnityEngine;

/// <summary>
/// 游戏常量
/// </summary>
public class GameConst : MonoBehaviour {
    //Tag
    public const string tagMainCamera = "MainCamera";

    /// <summary>
    /// 齿轮label
    /// </summary>
    public const string tagGear = "Gear";

    /// <summary>
    /// 齿条label
    /// </summary>
    public const string tagRack = "Rack";

    //移动方向键
    public const string tagMoveKey = "MoveKey";
    /// <summary>
    /// Like the tags above, this must exactly match a tag defined in the Tag Manager. Unity tag
    /// comparison is case-sensitive.
    /// </summary>
    public const string tagLightLine = "LightLine";//齿轮动画相应线

    //RackMove音效
    public const string tagRackMoveSoundObj = "RackMoveSound";
    //WinOrFail音效
    public const string tagWinOrFailSoundObj = "WinOrFailSound";

    //定义音乐音效的主题
    public const string gameMusicKey = "GameMusicValue";
    public const string gameAudioKey = "GameAudioValue";

}
