// The engine's part at run time: loads the scenes, runs frames at a fixed step and turns the
// player's commands into input, as the device would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GameLogicEngine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game as the host runs it, for the program and for tests: Start builds the scenes and loads
/// scene 0, Run advances simulated time, Command performs one command line and returns what it
/// printed. Commands: click, hold, touch, key, wait, screen, prompt, load, quit.
/// </summary>
public static class GameHost
{
    /// <summary>Seconds of one frame.</summary>
    public const float Step = 1f / 30f;

    public const int LoadingSceneIndex = 0;
    public const int GameSceneIndex = 1;
    public const int TestSceneIndex = 2;

    /// <summary>
    /// Registers the scene builders and loads scene 0, which loads the game; returns once the game
    /// scene has started (the save is loaded or a new game begun). dataPath is the device's data
    /// folder (PlayerPrefs); null keeps Application.persistentDataPath. Another scene index starts
    /// that scene instead (TestSceneIndex: the developer test scene), after its first frame.
    /// </summary>
    public static void Start(string dataPath = null, int scene = LoadingSceneIndex)
    {
        if (dataPath != null)
        {
            Application.persistentDataPath = dataPath;
        }
        SceneManager.RegisterScene(LoadingSceneIndex, LoadingScene.Build);
        SceneManager.RegisterScene(GameSceneIndex, GameScene.Build);
        SceneManager.RegisterScene(TestSceneIndex, TestScene.Build);
        SceneManager.LoadScene(scene);
        Frame();
        for (int i = 0; i < 30 && scene != TestSceneIndex && !GameStarted; i++)
        {
            Frame();
        }
    }

    /// <summary>True once EngineSupportClass has run the game's load.</summary>
    public static bool GameStarted
    {
        get { return EngineSupportClass.Instance != null && EngineSupportClass.Instance.GameInited; }
    }

    public static bool QuitRequested
    {
        get { return Application.isQuitRequested; }
    }

    public static void Frame()
    {
        Loop.Frame(Step);
        SceneKit.LayoutPass();
    }

    /// <summary>Runs frames for that many simulated seconds (at least one frame), or until quit.</summary>
    public static void Run(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Step));
        for (int i = 0; i < frames && !QuitRequested; i++)
        {
            Frame();
        }
    }

    /// <summary>Performs one command line; returns the text it prints (may be empty).</summary>
    public static string Command(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
        {
            return string.Empty;
        }
        int space = line.IndexOf(' ');
        string verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
        string rest = space < 0 ? string.Empty : line.Substring(space + 1).Trim();
        try
        {
            switch (verb)
            {
                case "click":
                    return Click(rest, 0f);
                case "hold":
                    {
                        int last = rest.LastIndexOf(' ');
                        float seconds;
                        if (last < 0 || !float.TryParse(rest.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            return "usage: hold <object name or path> <seconds>";
                        }
                        return Click(rest.Substring(0, last).Trim(), seconds);
                    }
                case "touch":
                    {
                        string[] xy = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        float x, y;
                        if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                            || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                        {
                            return "usage: touch <x> <y>";
                        }
                        return Tap(new Vector2(x, y), 0f);
                    }
                case "key":
                    return Key(rest);
                case "wait":
                    {
                        float seconds;
                        if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            return "usage: wait <seconds>";
                        }
                        Run(seconds);
                        return string.Empty;
                    }
                case "screen":
                    return Screen();
                case "prompt":
                    return AnswerPrompt();
                case "load":
                    {
                        int index;
                        if (!int.TryParse(rest, out index))
                        {
                            return "usage: load <scene index>";
                        }
                        SceneManager.LoadScene(index);
                        Frame();
                        return "scene " + index + " loaded";
                    }
                case "quit":
                    Application.Quit();
                    return string.Empty;
                case "help":
                    return "commands: click <name or path>, hold <name or path> <seconds>, touch <x> <y>, key <KeyCode>, wait <seconds>, screen, prompt, load <scene index>, quit";
                default:
                    return "unknown command: " + verb + " (try help)";
            }
        }
        catch (Exception e)
        {
            return "command failed: " + e.GetType().Name + ": " + e.Message;
        }
    }

    // ---------------------------------------------------------------- input

    /// <summary>
    /// Taps (or holds for that long) the screen point of the object: its rectangle's centre for UI,
    /// its projection for a scene object. What lies on top at that point receives the tap, as on the
    /// device (an open tutorial layer or panel takes it instead of a button under it).
    /// </summary>
    public static string Click(string target, float seconds)
    {
        GameObject go = Find(target);
        if (go == null)
        {
            return "no active object " + target;
        }
        Vector2 point = ScreenPoint(go);
        return Tap(point, seconds);
    }

    /// <summary>
    /// A press at a screen point for one frame (or seconds), then the release. The press is seen by
    /// scripts polling Input (mouse button 0 and one touch); the UI element on top gets the pointer
    /// down, up and click; with no UI element there, the nearest collider under the point gets
    /// OnMouseDown.
    /// </summary>
    public static string Tap(Vector2 point, float seconds)
    {
        StringBuilder said = new StringBuilder();
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.position = point;
        GameObject pressed = UiAt(point);
        GameObject clickTarget = pressed != null ? Handler<Button>(pressed) : null;
        GameObject toggleTarget = pressed != null ? Handler<Toggle>(pressed) : null;

        Input.SetMousePosition(new Vector3(point.x, point.y, 0f));
        Input.SetMouseButton(0, true);
        Input.SetTouches(point);

        if (pressed != null)
        {
            said.Append("tap at ").Append(Coords(point)).Append(" on ").Append(PathOf(pressed.transform));
            GameObject down = Handler<IPointerDownHandler>(pressed);
            if (down != null)
            {
                down.GetComponent<IPointerDownHandler>().OnPointerDown(data);
            }
        }
        else
        {
            said.Append("tap at ").Append(Coords(point));
            Camera cam = Camera.main;
            RaycastHit hit;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(new Vector3(point.x, point.y, 0f)), out hit, 10000f))
            {
                said.Append(" on ").Append(PathOf(hit.collider.transform));
                hit.collider.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
            }
        }

        Run(Math.Max(seconds, Step));

        Input.SetMouseButton(0, false);
        Input.SetTouches();
        if (pressed != null)
        {
            GameObject up = Handler<IPointerUpHandler>(pressed);
            if (up != null)
            {
                up.GetComponent<IPointerUpHandler>().OnPointerUp(data);
            }
            // A click needs the release over the element that took the press.
            GameObject released = UiAt(point);
            if (clickTarget != null && released != null && Handler<Button>(released) == clickTarget)
            {
                Button button = clickTarget.GetComponent<Button>();
                if (!button.interactable)
                {
                    said.Append(" (not interactable)");
                }
                button.OnPointerClick(data);
            }
            if (toggleTarget != null && released != null && Handler<Toggle>(released) == toggleTarget)
            {
                toggleTarget.GetComponent<Toggle>().OnPointerClick(data);
            }
        }
        Frame();
        return said.ToString();
    }

    /// <summary>
    /// Answers the tutorial prompt on screen, as a player reading it would: waits until it takes
    /// taps, then taps where its highlight points, or anywhere when it points nowhere.
    /// </summary>
    public static string AnswerPrompt()
    {
        TutorialUILayer layer = UnityEngine.Object.FindObjectOfType<TutorialUILayer>();
        if (layer == null)
        {
            return "no prompt";
        }
        Run(0.6f);
        for (int i = 0; i < 300 && layer != null && layer.gameObject.activeInHierarchy && layer.OnPauseForAnimation; i++)
        {
            Frame();
        }
        Vector2 point;
        if (layer == null || !layer.gameObject.activeInHierarchy)
        {
            return "no prompt";
        }
        return Tap(PromptPoint(layer, out point) ? point : new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f), 0f);
    }

    /// <summary>Where the prompt's highlight circle is, if it shows one.</summary>
    static bool PromptPoint(TutorialUILayer layer, out Vector2 point)
    {
        point = new Vector2(0f, 0f);
        TutorialCirclesController circles = layer.GetComponent<TutorialCirclesController>();
        if (circles == null || circles.Circles.Length == 0 || !circles.Circles[0].gameObject.activeInHierarchy)
        {
            return false;
        }
        point = ScreenPoint(circles.Circles[0].gameObject);
        return true;
    }

    /// <summary>Holds the key down for one frame.</summary>
    public static string Key(string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, true, out key))
        {
            return "unknown key " + name;
        }
        Input.SetKey(key, true);
        Frame();
        Input.SetKey(key, false);
        Frame();
        return string.Empty;
    }

    /// <summary>
    /// The topmost UI element under the point that pointer events reach, or null. Of the graphics
    /// the event system finds there, the one drawn last is on top: the later in the hierarchy, as
    /// a canvas draws its children in order.
    /// </summary>
    static GameObject UiAt(Vector2 point)
    {
        if (EventSystem.current == null)
        {
            return null;
        }
        PointerEventData data = new PointerEventData(EventSystem.current);
        data.position = point;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        GameObject top = null;
        foreach (RaycastResult result in results)
        {
            if (top == null || DrawnAfter(result.gameObject.transform, top.transform))
            {
                top = result.gameObject;
            }
        }
        return top;
    }

    static bool DrawnAfter(Transform a, Transform b)
    {
        List<int> pa = SiblingPath(a), pb = SiblingPath(b);
        for (int i = 0; i < pa.Count && i < pb.Count; i++)
        {
            if (pa[i] != pb[i])
            {
                return pa[i] > pb[i];
            }
        }
        // A child draws over its parent.
        return pa.Count > pb.Count;
    }

    static List<int> SiblingPath(Transform t)
    {
        List<int> path = new List<int>();
        for (; t.parent != null; t = t.parent)
        {
            int index = 0;
            while (t.parent.GetChild(index) != t)
            {
                index++;
            }
            path.Insert(0, index);
        }
        return path;
    }

    /// <summary>The object itself or its nearest parent with a component of type T, as the event system picks handlers.</summary>
    static GameObject Handler<T>(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.gameObject.GetComponent<T>() != null)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    public static Vector2 ScreenPoint(GameObject go)
    {
        RectTransform rt = go.transform as RectTransform;
        if (rt != null)
        {
            Vector3[] corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            Vector3 centre = (corners[0] + corners[2]) * 0.5f;
            return new Vector2(centre.x, centre.y);
        }
        Camera cam = Camera.main;
        if (cam == null)
        {
            return new Vector2(0f, 0f);
        }
        Vector3 p = cam.WorldToScreenPoint(go.transform.position);
        return new Vector2(p.x, p.y);
    }

    // ---------------------------------------------------------------- lookup

    /// <summary>
    /// An active object by name ("GoldCounter") or path from a root or any object
    /// ("GameUICanvas/HUD/InventoryButton"); "#n" picks the n-th match (from 1) in the order the
    /// objects were made.
    /// </summary>
    public static GameObject Find(string nameOrPath)
    {
        int nth = 1;
        int hash = nameOrPath.LastIndexOf('#');
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out nth))
        {
            nameOrPath = nameOrPath.Substring(0, hash);
        }
        string[] parts = nameOrPath.Split('/');
        int found = 0;
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (Matches(t, parts) && ++found == nth)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    static bool Matches(Transform t, string[] parts)
    {
        for (int i = parts.Length - 1; i >= 0; i--)
        {
            if (t == null || t.name != parts[i])
            {
                return false;
            }
            t = t.parent;
        }
        return true;
    }

    public static string PathOf(Transform t)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            path = p.name + "/" + path;
        }
        return path;
    }

    static string Hex(float channel)
    {
        return ((int)Math.Round(Mathf.Clamp01(channel) * 255f)).ToString("X2", CultureInfo.InvariantCulture);
    }

    static string Coords(Vector2 p)
    {
        return "(" + p.x.ToString("0", CultureInfo.InvariantCulture) + ", " + p.y.ToString("0", CultureInfo.InvariantCulture) + ")";
    }

    // ---------------------------------------------------------------- screen

    /// <summary>
    /// What the screen shows: the game's state in one line, then every active text, button and
    /// toggle of the canvases (buttons with their screen point and whether they take taps, toggles
    /// with theirs and whether they are on, floating numbers with their screen point and colour,
    /// inventory badges with their sprite), then the ships with the screen point to tap them, and
    /// the test scene's shots and effect.
    /// </summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("time ").Append(Time.time.ToString("0.0", CultureInfo.InvariantCulture)).Append(" s");
        Engine engine = GameConfig.Instance != null ? Engine.Instance : null;
        if (engine != null)
        {
            WorldLevel level = engine.world.GetCurrentLevel();
            sb.Append(", level ").Append(engine.world.CurrentLevel)
              .Append(", progress ").Append(level.Progress).Append('/').Append(level.MaxProgress)
              .Append(", state ").Append(engine.CurrentState)
              .Append(", shield ").Append(Math.Round(engine.Player.GetHpPercent() * 100f)).Append('%');
        }
        sb.AppendLine();
        TutorialUILayer layer = UnityEngine.Object.FindObjectOfType<TutorialUILayer>();
        Vector2 circle;
        if (layer != null)
        {
            sb.Append("prompt ").Append(PromptPoint(layer, out circle) ? "points at " + Coords(circle) : "takes a tap anywhere").AppendLine();
        }
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent != null || t.GetComponent<Canvas>() == null)
            {
                continue;
            }
            foreach (Component c in t.GetComponentsInChildren<Component>())
            {
                string text = null;
                if (c is TextMeshProUGUI tmp && tmp.enabled)
                {
                    text = tmp.text;
                }
                else if (c is Text uiText && uiText.enabled)
                {
                    text = uiText.text;
                }
                if (!string.IsNullOrEmpty(text) && c.transform == t && c is TextMeshProUGUI number)
                {
                    // A floating number: a canvas of its own, placed from the screen's centre.
                    Color colour = number.color;
                    sb.Append("number ").Append(PathOf(c.transform)).Append(": ").Append(text).Append(" at ")
                      .Append(Coords(new Vector2(UnityEngine.Screen.width / 2f + t.localPosition.x, UnityEngine.Screen.height / 2f + t.localPosition.y)))
                      .Append(", colour ").Append(Hex(colour.r)).Append(Hex(colour.g)).Append(Hex(colour.b)).AppendLine();
                }
                else if (!string.IsNullOrEmpty(text))
                {
                    sb.Append("text   ").Append(PathOf(c.transform)).Append(": ").Append(text.Replace("\n", " / ")).AppendLine();
                }
                if (c is Button button && button.enabled)
                {
                    sb.Append("button ").Append(PathOf(c.transform)).Append(" at ").Append(Coords(ScreenPoint(c.gameObject)))
                      .Append(button.interactable ? "" : " (not interactable)").AppendLine();
                }
                // The NEW or UPGRADE badge on the inventory button and its tabs.
                Image badge = c is UpgradeAvailobleIndicator indicator ? indicator.IndicatorBack : c is TabUpgradeIndicator ? c.GetComponent<Image>() : null;
                if (badge != null && badge.enabled && badge.sprite != null)
                {
                    sb.Append("badge  ").Append(PathOf(badge.transform)).Append(": ").Append(badge.sprite.name).AppendLine();
                }
                if (c is Toggle toggle && toggle.enabled)
                {
                    sb.Append("toggle ").Append(PathOf(c.transform)).Append(" at ").Append(Coords(ScreenPoint(c.gameObject)))
                      .Append(toggle.isOn ? " on" : " off").AppendLine();
                }
            }
        }
        if (GameObject.Find("__ROOT__") != null && Camera.main != null)
        {
            EnergyBarFollowObject[] bars = UnityEngine.Object.FindObjectsOfType<EnergyBarFollowObject>();
            foreach (ShipRoot ship in SceneRoot.Instance.Ships.GetComponentsInChildren<ShipRoot>())
            {
                sb.Append("ship   ").Append(PathOf(ship.transform)).Append(" at ").Append(Coords(ScreenPoint(ship.gameObject)))
                  .Append(' ').Append(ship.CurrentState).Append(", heading ").Append(Math.Round(ship.transform.eulerAngles.y));
                // The HP bar over the ship, as the player sees it.
                foreach (EnergyBarFollowObject bar in bars)
                {
                    if (bar.followObject == ship.gameObject && bar.GetComponent<EnergyBar>() != null)
                    {
                        sb.Append(", HP bar ").Append(Math.Round(bar.GetComponent<EnergyBar>().ValueF * 100f)).Append('%');
                    }
                }
                sb.AppendLine();
            }
            MainTargetMarker marker = UnityEngine.Object.FindObjectOfType<MainTargetMarker>();
            if (marker != null)
            {
                sb.Append("marker main target at ").Append(Coords(ScreenPoint(marker.gameObject))).AppendLine();
            }
        }
        // The test scene's shots in flight, and where the effect test last set off its effect.
        foreach (TestProjectileManagerHandler shot in UnityEngine.Object.FindObjectsOfType<TestProjectileManagerHandler>())
        {
            sb.Append("shot   ").Append(PathOf(shot.transform)).Append(" at ").Append(Coords(ScreenPoint(shot.gameObject))).AppendLine();
        }
        foreach (test_particles_optimization test in UnityEngine.Object.FindObjectsOfType<test_particles_optimization>())
        {
            sb.Append("effect ").Append(test.state).Append(" at ").Append(Coords(ScreenPoint(test.Donor.gameObject))).AppendLine();
        }
        return sb.ToString().TrimEnd();
    }
}
