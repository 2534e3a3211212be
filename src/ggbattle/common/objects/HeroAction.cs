/*
 * The ordered list of actions for one owner whose id is given at creation. addAction appends in
 * call order, and TeamBattle clears its team list in resetState.
 */
using System.Collections.Generic;

namespace ggbattle.common.objects
{
	public class HeroAction
	{
		public int id;
		public IList<AAction> aAction;

		public HeroAction(int id)
		{
			this.id = id;
			aAction = new List<AAction>();
		}

		virtual public void addAction(AAction action)
		{
			aAction.Add(action);
		}

		public override string ToString()
		{
			return null;
		}
	}
}
