// The UI parts every scene builder makes: canvases, rects, labels and buttons (each with PlaySound,
// its click playing the click sound). Canvas units are screen pixels (1136 x 640).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UiParts
{
    const string ClickSound = "click";

    internal static RectTransform NewCanvas(string name, int order)
    {
        GameObject go = new GameObject(name);
        RectTransform rt = go.AddComponent<RectTransform>();
        go.AddComponent<Canvas>().sortingOrder = order;
        CanvasScaler scaler = go.AddComponent<CanvasScaler>();
        scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        scaler.referenceResolution = new Vector2(1136, 640);
        return rt;
    }

    /// <summary>A UI object at (x, y) from its parent's centre, or stretched over the parent.</summary>
    internal static GameObject Ui(string name, Transform parent, float x, float y, float w, float h, bool stretch = false)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        RectTransform rt = (RectTransform)go.transform;
        if (parent != null) rt.SetParent(parent, false);
        if (stretch)
        {
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.one;
        }
        rt.sizeDelta = new Vector2(w, h);
        rt.anchoredPosition = new Vector2(x, y);
        return go;
    }

    /// <summary>A see-through image that takes the pointer (and blocks what lies behind it).</summary>
    internal static void Raycast(GameObject go)
    {
        go.AddComponent<Image>().color = new Color(0, 0, 0, 0);
    }

    internal static Text Label(string name, Transform parent, string text, float x, float y, float w = 240, float h = 36)
    {
        Text label = Ui(name, parent, x, y, w, h).AddComponent<Text>();
        label.text = text;
        label.raycastTarget = false;
        return label;
    }

    /// <summary>A button with its image and, unless the caption is null, a label of the same name.</summary>
    internal static GameObject Button(string name, Transform parent, string caption, float x, float y, float w, float h, UnityAction onClick)
    {
        GameObject go = Ui(name, parent, x, y, w, h);
        go.AddComponent<Image>();
        OnClick(go, onClick);
        if (caption != null) Label(name, go.transform, caption, 0, 0, w, h);
        return go;
    }

    /// <summary>The Button on the object, its click playing the click sound and calling onClick.</summary>
    internal static Button OnClick(GameObject go, UnityAction onClick)
    {
        Button button = go.AddComponent<Button>();
        PlaySound sound = go.AddComponent<PlaySound>();
        button.onClick.AddListener(() => sound.playSound(ClickSound));
        button.onClick.AddListener(onClick);
        return button;
    }
}
