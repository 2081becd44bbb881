/// <summary>
/// Gender values, with zero meaning not known.
/// </summary>
public enum Gender
{
    UNKNOW = 0,
    MALE = 1,
    FEMALE = 2,
}
