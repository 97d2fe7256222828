/// <summary>
/// Shield effect variants, with None at 0 as the default value.
/// </summary>
public enum ShieldEffect
{
    None, Block, WingedProtection, TreeBarkSkin, ShortCircuit, Foam, CrystalArmor, HotStuff, RockBlock
}
