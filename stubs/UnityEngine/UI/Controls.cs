// Stand-in for UnityEngine.UI's controls and layout: Button (onClick fired by a click through the
// pointer dispatch or the player's "click NAME"), CanvasScaler, LayoutElement, GridLayoutGroup and ScrollRect.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }
        public bool IsInteractable() { return interactable && enabled; }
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
            if (!IsActive() || !IsInteractable())
            {
                Debug.Log("(button " + name + " is not interactable)");
                return;
            }
            clicked.Invoke();
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }
        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }
        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
        public Vector2 referenceResolution = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight;
        public float scaleFactor = 1f;
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth = -1, minHeight = -1, preferredWidth = -1, preferredHeight = -1, flexibleWidth = -1, flexibleHeight = -1;
    }

    /// <summary>Places the active children in cells of cellSize + spacing, row by row from the top-left
    /// corner, as many to a row as the rect's width holds, as Unity's grid layout does.</summary>
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize = new Vector2(100, 100);
        public Vector2 spacing;

        void LateUpdate()
        {
            RectTransform rt = (RectTransform)transform;
            int columns = Math.Max(1, (int)((rt.rect.width + spacing.x) / (cellSize.x + spacing.x)));
            int i = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform cell)) continue;
                cell.anchorMin = cell.anchorMax = new Vector2(0, 1);
                cell.pivot = new Vector2(0.5f, 0.5f);
                cell.sizeDelta = cellSize;
                cell.anchoredPosition = new Vector2((i % columns) * (cellSize.x + spacing.x) + cellSize.x / 2,
                    -((i / columns) * (cellSize.y + spacing.y) + cellSize.y / 2));
                i++;
            }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;
        public Vector2 normalizedPosition { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
        public void StopMovement() { velocity = Vector2.zero; }
    }
}
