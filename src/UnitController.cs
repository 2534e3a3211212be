/*
 * Presents a battle unit from incoming action records: initData sets identity, health, speed, a
 * health bar and elliptical range and body colliders from a summon; moveTo, doAction, hit,
 * buffPoint and addSkill update position, facing, animation, health and effects; die plays the
 * death animation and removes the unit three seconds later. Awake must run first to find the scene
 * controller, colliders, animator and popup canvas. LateUpdate keeps the health bar over the unit.
 */
using UnityEngine;
using System.Collections.Generic;
using ggbattle.dependence;
using ggbattle.common;
using ggbattle.common.objects;
using weldarel.database;

public class UnitController : MonoBehaviour {

    public int id;
    public bool team1;
    public float currentHp;
	/// <summary>
	/// Set to the starting hp in initData and used as the denominator of the bar fraction.
	/// </summary>
	private float maxHp;
	public HealthBar healthBar;
	private Transform canvas_popup;
	public HeroAnimController aniUnit;
	private BattleScene gameController;
    /// <summary>
    /// Facing sign kept by rotationHero and reused as the x scale of Magic and Hit effects.
    /// </summary>
    private float scaleX = 1;
	private GameObject posHpBar;
	public Collider2D rangAtk;
	public Collider2D body;
    /// <summary>
    /// Passed by buffPoint as typeHit and never assigned here, so it stays 0, while hit passes MAP,
    /// which is 1.
    /// </summary>
    private int HERO;
    float moveSpeed = 1;
    /// <summary>
    /// Last animation name; once it is Die, PlayAnimation ignores every later request.
    /// </summary>
    private string currentStatus = "";
    private int MAP = 1;

    /// <summary>
    /// Lookups by object name and child path; a missing Script, CanvasPopup, Body, RangeAtk or
    /// PosHPBar makes these lines throw.
    /// </summary>
    private void Awake(){
		gameController = GameObject.Find ("Script").GetComponent<BattleScene> ();
        body = transform.FindChild("Body").GetComponent<Collider2D>();
        rangAtk = transform.FindChild("RangeAtk").GetComponent<Collider2D>();
		aniUnit = GetComponentInChildren<HeroAnimController> ();
		canvas_popup = GameObject.Find("CanvasPopup").transform.Find("Panel");
		posHpBar = transform.FindChild ("PosHPBar").gameObject;
	}

    /// <summary>
    /// The bar appears on the first hit; remaining hp comes already computed in the action rather
    /// than being subtracted here.
    /// </summary>
    public void hit(BeAttackAction hit) {
        
        if (!healthBar.gameObject.activeSelf) {
            healthBar.gameObject.SetActive(true);
        }
		currentHp = hit.currentHp;
		
        detectHitPrefab(hit.hitPrefab, MAP, true);
    }

    public void addSkill(AddSkillPrefabAction addSkill) {

        
        // An effectId missing from dictPrefabID throws. The pooled object is keyed by effectId
        // plus 1000, and the name prefix picks placement: Range flies from the Range child toward
        // pos, Magic and Hit appear at pos with the unit's facing, anything else is attached at
        // the unit's origin.
        string nameEffect = Database.dictPrefabID[addSkill.effectId];
        GameObject effect = gameController.getObjPool(addSkill.effectId + 1000);
        if (nameEffect.StartsWith("Range")) {
            GameObject posLauch = transform.FindChild("Range").gameObject;
            effect.transform.localScale = Vector3.one;
            effect.transform.position = posLauch.transform.position;

            // GGMoving is reused when the pooled object already has one; blockEffect is scaled by
            // 0.02, e.g. 50 becomes 1.
            GGMoving move = effect.GetComponent<GGMoving>();
            if (move == null) {
                move = effect.AddComponent<GGMoving>();
            }
            move.initData(posLauch.transform.position, new Vector2(addSkill.pos.x, addSkill.pos.y),
                addSkill.blockEffect * 0.02f);
        }
        else if (nameEffect.StartsWith("Magic") || nameEffect.StartsWith("Hit")) {
            effect.transform.localScale = new Vector3(scaleX, 1, 1);
            effect.transform.position = new Vector3(addSkill.pos.x, addSkill.pos.y);
        } else {
            effect.transform.SetParent(transform);
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
        }

        // Effects without an Animator are only positioned.
        Animator anim = effect.GetComponent<Animator>();
        if (anim != null) {
            anim.Play(0);
        }
    }

    public void doAction(SkillAction skill) {

        
        // A negative animationIndex means no animation; 0 plays Attack and n plays Skill_n, e.g. 2
        // plays Skill_2, after turning toward pos.
        if (skill.animationIndex < 0)
            return;

        rotationHero(skill.pos.x);
        if(skill.animationIndex ==0){
            PlayAnimation("Attack", skill.atkSpeed, false);
        }else{
            PlayAnimation("Skill_" + skill.animationIndex, skill.atkSpeed, false);
        }
        
    }

    public void buffPoint(BuffPointAction buffPoint) {
        if (!healthBar.gameObject.activeSelf) {
            healthBar.gameObject.SetActive(true);
        }
        // Only HP and MOVE_SPEED change stored values; a new moveSpeed is used on the next moveTo.
        if (buffPoint.pointIndex == PointIndex.HP) {
            currentHp = buffPoint.currentPoint;
        }
        else if (buffPoint.pointIndex == PointIndex.MOVE_SPEED) {
            moveSpeed = buffPoint.currentPoint;
        }
        // A hitPrefab of 0 means no visual; buffPoint.add is forwarded as isAddEff.
        if (buffPoint.hitPrefab != 0) {
            detectHitPrefab(buffPoint.hitPrefab, HERO, buffPoint.add);
        }
    }

    public void detectHitPrefab(int hitPrefab, int typeHit, bool isAddEff) {
    }

    public void die() {
        // The status guard makes repeated die calls do nothing, since PlayAnimation records Die.
        if (!currentStatus.Equals("Die")) {
            PlayAnimation("Die", 1, false);
            // Hides every child and detaches those named with (Clone); i steps back because
            // detaching shifts later children down. With A, B(Clone), C: B leaves at index 1, C
            // moves to 1 and is visited next.
            for (int i = 0; i < transform.childCount; i++) {
                transform.GetChild(i).gameObject.SetActive(false);
                if (transform.GetChild(i).name.EndsWith("(Clone)")) {
                    transform.GetChild(i).SetParent(null);
                    --i;
                }
            }
            // The health bar lives under the popup canvas, not the unit, so clearHero destroys it
            // separately three seconds later.
            Invoke("clearHero",3);
        }
    }

    public void clearHero() {
        Destroy(healthBar.gameObject);
        Destroy(gameObject);
    }

    public void rotationHero(float x) {
        // scaleX becomes -1 when x is greater than the unit's x and 1 when smaller; an equal x
        // keeps the last value.
        if (gameObject.transform.position.x < x) {
            scaleX = -1;
        }
        else if (gameObject.transform.position.x > x) {
            scaleX = 1;
        }
        this.transform.localScale = new Vector3(scaleX, 1, 1);
    }

    public void moveTo(MoveAction move) {        
        rotationHero(move.pos.x);
        // Position is set directly with z 0, with no interpolation here.
        this.gameObject.transform.position = new Vector3(move.pos.x, move.pos.y);

        PlayAnimation("Run", moveSpeed, true);
    }

    public void initData(HeroSummonAction summon) {
        this.id = summon.id;
        this.team1 = summon.team1;
        this.currentHp = summon.hp;
        this.moveSpeed = summon.moveSpeed;
		this.maxHp = currentHp;
        // Each unit creates its own bar under the popup panel, named Health_ plus the unit id.
        var prefab = Resources.Load("Prefabs/BattleScene/HealthBar", typeof(Object));
		GameObject bar = (GameObject)GameObject.Instantiate (prefab);
        bar.transform.SetParent(canvas_popup);
        
        bar.transform.localScale = Vector3.one;
		bar.name = "Health_" + summon.id;
		healthBar = bar.GetComponent<HealthBar>();
		healthBar.initData(summon.team1);
        gameObject.transform.position = new Vector3(summon.pos.x, summon.pos.y);

        PolygonCollider2D rangeCollider = transform.FindChild("RangeAtk").GetComponent<PolygonCollider2D>();
        Debug.Log(Resource.getHeroEntity(summon.heroId).point[PointIndex.ATK_RANGE]);
        // The range collider's size comes from the hero's ATK_RANGE point; the body uses a fixed
        // 0.4.
        initCollider(rangeCollider, Resource.getHeroEntity(summon.heroId).point[PointIndex.ATK_RANGE]);
        PolygonCollider2D bodyCollider = transform.FindChild("Body").GetComponent<PolygonCollider2D>();
        initCollider(bodyCollider, .4f);
        
	}

    /// <summary>
    /// Overwrites path 0 with a 41-point closed ellipse: x radius range, y radius range * cos 60,
    /// half of it, from 60 to 420 degrees in 9-degree steps, so the first and last points coincide.
    /// Range 2 starts at about (1.73, 0.5).
    /// </summary>
    public void initCollider(PolygonCollider2D col, float range) {
        float angle = 60;

        int numSegments = 40;
 
        float x = 0;
        float y = 0;
 
        float dist = range;
        float dist2 = dist * Mathf.Cos(Mathf.Deg2Rad * angle);
        List<Vector2> lstPoint = new List<Vector2>();
        for(int i = 0; i < (numSegments + 1); i++){
            x = Mathf.Sin(Mathf.Deg2Rad * angle) * dist;
            y = Mathf.Cos(Mathf.Deg2Rad * angle) * dist2;
            lstPoint.Add(new Vector2(x, y));
            
            angle = angle + (360 / numSegments);
        }
        col.SetPath(0, lstPoint.ToArray());
    }

	public void PlayAnimation(string status, float timeScale, bool loop = true) {
        // timeScale is not applied here; only the name and loop flag reach the animator.
        if (currentStatus.Equals("Die"))
            return;
        currentStatus = status;
            aniUnit.AnimationNameNew(status, loop);
	}

	void LateUpdate () {
		// The null check skips units before initData, which is also when maxHp is still unset.
		if (healthBar != null) {
			// e.g. 30 of 120 hp gives 0.25; the bar follows PosHPBar and gets the unit's scale,
			// which carries its facing.
			float currentPercent = currentHp / maxHp;
			Vector3 posBar = new Vector3(posHpBar.transform.position.x, posHpBar.transform.position.y);
			healthBar.transform.position = posBar;
			healthBar.updateProcessHP(transform.localScale, currentPercent);
        } 
	}
}
