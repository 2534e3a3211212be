/*
 * Turns pointer input on the drop area into card play for the BattleGame component on the object
 * named Game. A press while a slot is selected takes a preview object from the game and places it
 * at the pointer. A drag moves the preview and any range marker with it. A release either asks the
 * game to summon the unit there or cancels. Each handler does nothing while currentUnit is -1.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using weldarel.domain;
using weldarel.database;
using ggbattle.dependence;

public class AreaDrag : MonoBehaviour, UnityEngine.EventSystems.IDragHandler, UnityEngine.EventSystems.IPointerUpHandler, UnityEngine.EventSystems.IPointerDownHandler
{    
    private GameObject clone;
    private BattleGame gameController;

    /// <summary>
    /// Hides any preview and drops the reference, then clears the game's selection and range
    /// marker.
    /// </summary>
    public void reset()
    {
        if (clone != null)
        {
            clone.SetActive(false);
        }
        clone = null;
        gameController.resetUnit();
        gameController.hideRange();
        
    }

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // A release with no preview from an earlier press is ignored.
        if (gameController.currentUnit != -1 && clone!=null)
        {
            if(gameController.canDropUnit())
            {
                Vector3 pointerPos = Input.mousePosition;
                // Screen pixels become world coordinates, and z is set to 0 so the point lies on
                // the 2D play plane.
                pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
                pointerPos.z = 0;
                int unitId = gameController.currentUnit;            
                
                clone.SetActive(false);
                clone = null;
                gameController.requestUnit(pointerPos.x, pointerPos.y);
            } else
            {
                // A refused drop hides the preview and clears the selection instead of sending a
                // request.
                clone.SetActive(false);
                gameController.resetUnit();
            }
            if (gameController.rangeObj.activeSelf)
            {
                gameController.hideRange();
            }
        }
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (gameController.currentUnit != -1 )
        {
            if (gameController.canDropUnit())
            {
                Vector3 pointerPos = Input.mousePosition;
                pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
                pointerPos.z = 0;
                int unitId = gameController.currentUnit;
                clone = gameController.getCurrentUnit();
                clone.transform.position = pointerPos;
                // Spells keep their pooled state and only show the range. Other units are reset
                // first, and buildings also show a range.
                if (clone.tag.Equals("Spell"))
                {                    
                    Unit unit = clone.GetComponent<Unit>();                    
                    gameController.showRange(pointerPos, unit);
                }
                else
                {
                    Unit unit = clone.GetComponent<Unit>();
                    unit.reset();
                    if (clone.tag.Equals("Building"))
                    {
                        gameController.showRange(pointerPos, unit);
                    }
                    unit.team1 = true;
                    unit.run = false;
                }

            }
        }
    }

    public void OnDrag(UnityEngine.EventSystems.PointerEventData eventData)
    {
        
        if(gameController.currentUnit!=-1 && clone!=null)
        {
            Vector3 pointerPos = Input.mousePosition;
            // TH END DROP
            if(pointerPos.y<=100f)
            {                
                gameController.endDrop();
            } else
            {
                pointerPos = Camera.main.ScreenToWorldPoint(pointerPos);
                pointerPos.z = 0;

                if (gameController.rangeObj.activeSelf)
                {
                    gameController.rangeObj.transform.position = pointerPos;
                }
                clone.transform.position = pointerPos;
            }            
        }
    }

    // Use this for initialization
    void Start()
    {
        // Every handler relies on this lookup, so the scene needs an active object named Game with
        // a BattleGame component.
        gameController = GameObject.Find("Game").GetComponent<BattleGame>();
    }

    // Update is called once per frame
    void Update()
    { }
}
