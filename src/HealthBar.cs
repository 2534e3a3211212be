/*
 * Shows a unit's health as a horizontally scaled fill sprite, with the sprite picked by team.
 */
using UnityEngine;
using weldarel.util;

public class HealthBar : MonoBehaviour {

    public SpriteRenderer processHpUI;

    public void initData(bool team1)
    {
        if(team1)
        {
            processHpUI.sprite = Util.createSprite("Images/BattleScene/health");
        } else
        {
            processHpUI.sprite = Util.createSprite("Images/BattleScene/health1");
        }
    }
    public void updateProcessHP(Vector3 ownerScale, float percentHp = 1)
    {
        // The bar shows while health is strictly between 0 and 1 and hides at 0. At 1 it keeps its
        // current visibility.
        if(percentHp>0f && percentHp<1f)
        {
            gameObject.SetActive(true);
        } else if(percentHp == 0f)
        {
            gameObject.SetActive(false);
        }
        // ownerScale.x is used as a sign to mirror the bar with its owner. Only -1 or 1 keep the
        // size.
        transform.localScale = new Vector3(ownerScale.x * Mathf.Abs(transform.localScale.x), 1, 1);        
        // For example, 0.25 scales the fill to a quarter of its full width.
        processHpUI.transform.localScale = new Vector3(percentHp, 1, 1);
    }

    public void onDestroy()
    {
        Destroy(gameObject);
    }
}
