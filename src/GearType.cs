/// <summary>
/// 齿轮类型
/// </summary>
public enum GearType
{
    power,
    free,
}
