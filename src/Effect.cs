/// <summary>
/// A state a spell, a trap or an attack puts on a unit. The unit keeps its own copy (one effect is
/// handed to every unit an area action hits) and calls process each frame while it holds it; the
/// timed kinds (Chuc.cs, EffectPoison) end through the unit's un... and removeEffect methods.
/// </summary>
public class Effect
{
    public enum EffectType { None, Poison, RemovePoison, Freeze, Rage, Haste, Immortal, Invisible }

    public EffectType effectId = EffectType.None;

    public virtual void process(Unit unit)
    {
    }

    public Effect copy()
    {
        return (Effect)MemberwiseClone();
    }
}
