/// <summary>
/// 齿轮大小
/// </summary>
public enum GearSize
{
    small,
    big,
}
