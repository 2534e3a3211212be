/*
 * Wave setup held in plain properties: starting coin, nested lists of hero placements and banned
 * hero ids. Both lists stay null until they are assigned.
 */
using System.Collections.Generic;

namespace ggbattle.common.data
{
	public class WaveData
	{
		private int beginCoin;
		private List<List<HeroMapData>> lstHeroData;
		private List<int?> listBanHero;
		public WaveData()
		{
		}
		public virtual int BeginCoin
		{
			get
			{
				return beginCoin;
			}
			set
			{
				this.beginCoin = value;
			}
		}

		public virtual List<List<HeroMapData>> LstHeroData
		{
			get
			{
				return lstHeroData;
			}
			set
			{
				this.lstHeroData = value;
			}
		}

		public virtual List<int?> ListBanHero
		{
			get
			{
				return listBanHero;
			}
			set
			{
				this.listBanHero = value;
			}
		}


	}

}
