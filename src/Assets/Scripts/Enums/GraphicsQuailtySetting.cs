/// <summary>
/// Graphics quality tiers, numbered from VeryLow at 0 up to SuperUltra at 5.
/// </summary>
public enum GraphicsQuailtySetting
{
    VeryLow,
    Low,
    Medium,
    High,
    Ultra,
    SuperUltra
}
