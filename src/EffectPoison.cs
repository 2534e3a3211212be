using UnityEngine;

/// <summary>
/// Poison: the unit takes damage every timePer seconds until the poison is cured (RemovePoison, the
/// heal spell) or the unit dies.
/// </summary>
public class EffectPoison : Effect
{
    public float damage;
    public float timePer;
    private float tmpPoison;

    public EffectPoison()
    {
        effectId = EffectType.Poison;
    }

    public override void process(Unit unit)
    {
        tmpPoison += Time.deltaTime;
        if (tmpPoison >= timePer)
        {
            tmpPoison -= timePer;
            unit.hit(damage);
        }
    }
}
