/*
 * A DefaultEffect that also carries a damage amount and a damage type code. The constructor stores
 * both unchanged, after the base constructor sets the common fields.
 */
namespace ggbattle.common.effect
{
	public class DamageEffect : DefaultEffect
	{
		private float damage;
		private int typeDamage;

		public DamageEffect(string effectName, int skillId, int typeEffect, long start, int duration, float damage, int typeDamage) : base(effectName, skillId, typeEffect, start, duration)
		{
			this.typeDamage = typeDamage;
			this.damage = damage;
		}
		public virtual float Damage
		{
			get
			{
				return damage;
			}
			set
			{
				this.damage = value;
			}
		}

		public virtual int TypeDamage
		{
			get
			{
				return typeDamage;
			}
			set
			{
				this.typeDamage = value;
			}
		}
	}
}
