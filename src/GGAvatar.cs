/*
 * Gives a unit team-specific art by setting each listed sprite renderer to the matching sprite
 * from the team-1 or team-2 list.
 */
using UnityEngine;
using System.Collections.Generic;

public class GGAvatar : MonoBehaviour {
    public List<SpriteRenderer> lstRender = new List<SpriteRenderer>();
    public List<Sprite> lstRender1 = new List<Sprite>();
    public List<Sprite> lstRender2 = new List<Sprite>();
	// Use this for initialization
	void Start () {
	
	}

    public void changeAvatar(bool team1) {
        List<Sprite> lstTmp = lstRender1;
        if (!team1) {
            lstTmp = lstRender2;
        }
        // Lists are matched by index, so the chosen sprite list needs at least as many entries as
        // lstRender.
        for (int i = 0; i < lstRender.Count; i++) {
            lstRender[i].sprite = lstTmp[i];
        }
    }
}
