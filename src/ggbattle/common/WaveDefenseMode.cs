/*
 * A mode whose validate always returns 0 and whose endbattle always returns false, so this mode
 * never ends a battle through endbattle.
 */
using System.Collections.Generic;

namespace ggbattle.common {
	using WaveData = ggbattle.common.data.WaveData;

	public class WaveDefenseMode : DefaultMode {
		internal int currentWave;
		internal WaveData waveData;
		internal long lastGen;

		public WaveDefenseMode(int wave, List<int?> listHero) {
			this.currentWave = 0;
		}

		public override int validate() {
			return 0;
		}

		public override bool endbattle() {
			return false;
		}
	}


}
