/*
 * Summons a unit of type unitId at every posSummon position through BattleGame.initPlayer, at the
 * owning Unit's level.
 */
using UnityEngine;

public class EventSummon : MonoBehaviour {

    public int unitId;
    public Transform[] posSummon;
    public bool team1;
    public EventSummon() {
    }

    public void run() {
        BattleGame game = GameObject.Find("Game").GetComponent<BattleGame>();

        Unit unit = GetComponent<Unit>();
        Soldier mSolider;
        for (int i = 0; i < posSummon.Length; i++) {
            // When team1 is set, summons always join team 1; otherwise they join the owning unit's
            // team.
            if (team1) {
                mSolider = (Soldier)game.initPlayer(team1, unitId, posSummon[i].position, unit.level);
            }
            else {
                mSolider = (Soldier)game.initPlayer(unit.team1, unitId, posSummon[i].position, unit.level);
            }
            
        }
    }

    // Use this for initialization
    void Start() {

    }
}
