/// <summary>
/// Three energy colors numbered 1 to 3, with Null as the zero default.
/// </summary>
public enum _EEnergyType
{
    Null = 0,
    Red = 1,
    Green = 2,
    Blue = 3
}
