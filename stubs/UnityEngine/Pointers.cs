// The engine stand-in's pointer dispatch (Unity's EventSystem with its input module and raycasters):
// finds the topmost UI graphic or handler under the pointer and sends pointer down/up/click and drag
// events up the hierarchy, as ExecuteEvents does.
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Pointers
    {
        const float DragThreshold = 10f;
        static PointerEventData current;

        public static void Reset() { current = null; }

        public static void Press(float x, float y)
        {
            Input.Press(x, y);
            GameObject hit = Raycast(x, y);
            PointerEventData e = new PointerEventData(EventSystem.current);
            e.position = new Vector2(x, y);
            e.pressPosition = e.position;
            current = e;
            if (hit == null) return;
            GameObject press = Execute<IPointerDownHandler>(hit, e, (h, d) => h.OnPointerDown(d));
            e.pointerPress = press ?? Handler<IPointerClickHandler>(hit);
            // No IInitializePotentialDragHandler event is sent here, unlike Unity's input module,
            // which sends one to the drag target on press.
            e.pointerDrag = Handler<IDragHandler>(hit);
        }

        public static void Move(float x, float y)
        {
            Input.Move(x, y);
            PointerEventData e = current;
            if (e == null) return;
            Vector2 pos = new Vector2(x, y);
            e.position = pos;
            if (e.pointerDrag == null) return;
            if (!e.dragging && (pos - e.pressPosition).sqrMagnitude >= DragThreshold * DragThreshold)
            {
                Execute<IBeginDragHandler>(e.pointerDrag, e, (h, d) => h.OnBeginDrag(d), false);
                e.dragging = true;
                if (e.pointerPress != e.pointerDrag)
                {
                    if (e.pointerPress != null) Execute<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d), false);
                    e.pointerPress = null;
                }
            }
            if (e.dragging) Execute<IDragHandler>(e.pointerDrag, e, (h, d) => h.OnDrag(d), false);
        }

        public static void Release(float x, float y)
        {
            if (current != null && (current.position.x != x || current.position.y != y)) Move(x, y);
            Input.Move(x, y);
            PointerEventData e = current;
            current = null;
            if (e == null) return;
            GameObject hit = Raycast(x, y);
            // Release sends no OnEndDrag or OnDrop, even after a drag has begun, unlike Unity's
            // input module, which sends both when a drag ends.
            if (e.pointerPress != null) Execute<IPointerUpHandler>(e.pointerPress, e, (h, d) => h.OnPointerUp(d), false);
            GameObject click = hit == null ? null : Handler<IPointerClickHandler>(hit);
            if (e.pointerPress != null && e.pointerPress == click)
                Execute<IPointerClickHandler>(e.pointerPress, e, (h, d) => h.OnPointerClick(d), false);
        }

        /// <summary>The press on the object itself (the player's "click NAME"); ClickUp releases it a frame later.</summary>
        public static PointerEventData ClickDown(GameObject go)
        {
            Vector2 at = ScreenCenter(go);
            PointerEventData e = new PointerEventData(EventSystem.current) { position = at };
            if (Handler<IPointerClickHandler>(go) != go)
                throw new InvalidOperationException("object " + go.name + " has no Button");
            Input.Press(at.x, at.y);
            Execute<IPointerDownHandler>(go, e, (h, d) => h.OnPointerDown(d), false);
            return e;
        }
        public static void ClickUp(GameObject go, PointerEventData e)
        {
            Execute<IPointerUpHandler>(go, e, (h, d) => h.OnPointerUp(d), false);
            Execute<IPointerClickHandler>(go, e, (h, d) => h.OnPointerClick(d), false);
        }

        /// <summary>The nearest object, from go up its parents, with an enabled handler of that kind.</summary>
        static GameObject Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parentRef)
                foreach (Component c in t.gameObject.components)
                    if (c is T && (!(c is Behaviour b) || b.enabled)) return t.gameObject;
            return null;
        }

        static GameObject Execute<T>(GameObject go, PointerEventData e, Action<T, PointerEventData> send, bool bubble = true) where T : class
        {
            GameObject target = bubble ? Handler<T>(go) : go;
            if (target == null || !target.activeInHierarchy) return null;
            bool any = false;
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is T h) || (c is Behaviour b && !b.enabled)) continue;
                any = true;
                try { send(h, e); }
                catch (Exception ex) { World.Report(ex); }
            }
            return any ? target : null;
        }

        /// <summary>The topmost UI graphic or handler under the point (no world object takes the pointer:
        /// the scenes put no handler on a collider).</summary>
        static GameObject Raycast(float x, float y)
        {
            GameObject best = null;
            int bestOrder = int.MinValue;
            foreach (GameObject go in World.SceneObjects())
                if (go.transform.parentRef == null) HitTree(go.transform, null, x, y, ref best, ref bestOrder);
            return best;
        }

        static void HitTree(Transform t, Canvas root, float x, float y, ref GameObject best, ref int bestOrder)
        {
            if (!t.gameObject.activeSelf) return;
            if (root == null)
            {
                Canvas c = t.gameObject.GetComponent<Canvas>();
                if (c != null && c.enabled) root = c;
            }
            if (root != null && t is RectTransform rt && root.sortingOrder >= bestOrder)
            {
                bool target = false;
                foreach (Component c in t.gameObject.components)
                    if ((c is Graphic g && g.enabled && g.raycastTarget) || (c is IEventSystemHandler && c is Behaviour b && b.enabled)) target = true;
                if (target && ScreenRect(rt, root).Contains(new Vector2(x, y))) { best = t.gameObject; bestOrder = root.sortingOrder; }
            }
            foreach (Transform c in t.children) HitTree(c, root, x, y, ref best, ref bestOrder);
        }

        /// <summary>A canvas object's rect in screen pixels: its corners in the root canvas's space, scaled.</summary>
        public static Rect ScreenRect(RectTransform rt, Canvas root)
        {
            Vector3[] corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            float s = World.ScaleFactor(root);
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (Vector3 wc in corners)
            {
                Vector3 l = root.transform.InverseTransformPoint(wc);
                float sx = l.x * s + Screen.width / 2f, sy = l.y * s + Screen.height / 2f;
                minX = Math.Min(minX, sx); maxX = Math.Max(maxX, sx); minY = Math.Min(minY, sy); maxY = Math.Max(maxY, sy);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }

        static Vector2 ScreenCenter(GameObject go)
        {
            if (go.transform is RectTransform rt)
            {
                Canvas root = null;
                for (Transform t = go.transform; t != null; t = t.parentRef) root = t.gameObject.GetComponent<Canvas>() ?? root;
                if (root != null) return ScreenRect(rt, root).center;
            }
            Camera cam = Camera.main;
            if (cam == null) return Vector2.zero;
            Vector3 p = cam.WorldToScreenPoint(go.transform.position);
            return new Vector2(p.x, p.y);
        }
    }
}
