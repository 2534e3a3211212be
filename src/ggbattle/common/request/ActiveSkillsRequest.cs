/*
 * A request to fire a hero's skill at a given block, with extra float parameters.
 */
namespace ggbattle.common.request
{
	public class ActiveSkillsRequest
	{
		internal int idHero;
		internal int blockRequest;
		internal float[] @params;

		/// <summary>
		/// The params array is kept as passed, so later changes by the caller show up here.
		/// </summary>
		public ActiveSkillsRequest(int idHero, int blockRequest, float[] @params)
		{
			this.idHero = idHero;
			this.blockRequest = blockRequest;
			this.@params = @params;
		}

		virtual public int IdHero
		{
			get
			{
				return idHero;
			}
			set
			{
				this.idHero = value;
			}
		}

		virtual public int BlockRequest
		{
			get
			{
				return blockRequest;
			}
			set
			{
				this.blockRequest = value;
			}
		}

		virtual public float[] Params
		{
			get
			{
				return @params;
			}
			set
			{
				this.@params = value;
			}
		}

	}

}
