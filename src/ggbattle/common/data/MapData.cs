/*
 * Map setup held in plain properties: starting coin, tower level, hero placements and banned hero
 * ids.
 */
using System.Collections.Generic;

namespace ggbattle.common.data
{
	public class MapData
	{
		private int beginCoin;
		private int towerLevel;
		private List<HeroMapData> listHeroData;
		private List<int?> listBanHero;

		/// <summary>
		/// Both lists stay null until they are assigned.
		/// </summary>
		public MapData()
		{
		}

		// Getter-Setter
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

		public virtual int TowerLevel
		{
			get
			{
				return towerLevel;
			}
			set
			{
				this.towerLevel = value;
			}
		}

		public virtual List<HeroMapData> ListHeroData
		{
			get
			{
				return listHeroData;
			}
			set
			{
				this.listHeroData = value;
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
