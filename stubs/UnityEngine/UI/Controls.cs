// Stand-in for UnityEngine.UI's controls and layout: Button (onClick fired by a click through the
// pointer dispatch or the player's "click NAME"), CanvasScaler, LayoutElement, GridLayoutGroup and ScrollRect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        private ButtonClickedEvent clicked = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get { return clicked; } set { clicked = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive())
            {
                Debug.Log("(button " + name + " is not interactable)");
                return;
            }
            clicked.Invoke();
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1 }
        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }

    public class LayoutElement : UIBehaviour
    {
        public float preferredWidth = -1;
    }

    /// <summary>Places the active children in cells of cellSize, row by row from the top-left
    /// corner, as many to a row as the rect's width holds, as Unity's grid layout does.</summary>
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);

        void LateUpdate()
        {
            RectTransform rt = (RectTransform)transform;
            int columns = Math.Max(1, (int)(rt.rect.width / cellSize.x));
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform cell)) continue;
                cell.anchorMin = cell.anchorMax = new Vector2(0, 1);
                cell.pivot = new Vector2(0.5f, 0.5f);
                cell.sizeDelta = cellSize;
                cell.anchoredPosition = new Vector2((i % columns) * cellSize.x + cellSize.x / 2, -((i / columns) * cellSize.y + cellSize.y / 2));
                i++;
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool vertical = true;
    }
}
