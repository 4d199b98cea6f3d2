// Part of the host, which does the Unity engine's part: the typed commands (screen, click, drag,
// type, submit, set, key, wait) and the frames run between them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game at its first scene and runs the typed commands.
/// </summary>
public static class Host
{
    /// <summary>
    /// Game time run after each command other than wait, so that what it started takes effect.
    /// </summary>
    public const float commandTime = 0.1f;

    /// <summary>
    /// Drops every object, registers the scene builders and loads SplashBoot.
    /// </summary>
    public static void Start()
    {
        // Objects from an earlier run are dropped before the builders are registered, so the
        // SplashBoot load starts from nothing.
        Engine.Clear();
        Scenes.Register();
        SceneManager.LoadScene((int)SceneType.SplashBoot);
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command line and returns what it prints.
    /// </summary>
    public static string Run(string line)
    {
        // A blank line splits into no arguments and returns at once, without running any game
        // time.
        List<string> args = Split(line);
        if (args.Count == 0)
        {
            return "";
        }
        string command = args[0];
        switch (command)
        {
            case "screen":
                return Screen();
            case "wait":
                // wait runs the given number of seconds, parsed with the invariant culture so
                // "0.5" reads the same under any locale, and returns before the usual commandTime.
                Engine.Run(float.Parse(args[1], CultureInfo.InvariantCulture));
                return "";
            case "key":
                // The key name must match a KeyCode member exactly, as in "key Escape".
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1]));
                break;
            case "click":
            case "drag":
            case "type":
            case "submit":
            case "set":
                // click and submit join every remaining word, so "click Play Button" finds "Play
                // Button" without quotes. The other commands take only args[1], because args[2] is
                // a drag destination or a value.
                string path = command == "click" || command == "submit" ? string.Join(" ", args.Skip(1)) : args[1];
                GameObject target = Find(path);
                GameObject to = command == "drag" ? Find(args[2]) : null;
                if (target == null || (command == "drag" && to == null))
                {
                    // The message names whichever path failed: the target's, or the drag
                    // destination's.
                    return "No active object " + (target == null ? path : args[2]) + "\n";
                }
                // The value is every word after the path, so "type usernameInput two words" sets
                // "two words"; click and drag ignore it.
                Act(command, target, to, string.Join(" ", args.Skip(2)));
                break;
            default:
                return "Unknown command " + command + "\n";
        }
        // Reached only by key and the five object commands, which then run commandTime of game
        // time.
        Engine.Run(commandTime);
        return "";
    }

    static void Act(string command, GameObject target, GameObject to, string value)
    {
        // Each action gets a fresh left-button pointer event.
        PointerEventData pointer = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
        switch (command)
        {
            case "click":
                EventSystem.pointerTarget = target;
                Input.Click(target.transform.position);
                // Enter comes before the click, as with a real pointer, and ExecuteHierarchy gives
                // each event to the nearest object, itself or an ancestor, that handles it.
                ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.ExecuteHierarchy(target, pointer, ExecuteEvents.pointerClickHandler);
                break;
            case "drag":
                // pointerDrag is set, so drop handlers can read the dragged object. The events run
                // in order: begin drag on the dragged object, enter and drop on the destination's
                // hierarchy, and drag and end drag on the dragged object.
                pointer.pointerDrag = target;
                EventSystem.pointerTarget = to;
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.beginDragHandler);
                ExecuteEvents.ExecuteHierarchy(to, pointer, ExecuteEvents.pointerEnterHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.dragHandler);
                ExecuteEvents.ExecuteHierarchy(to, pointer, ExecuteEvents.dropHandler);
                ExecuteEvents.Execute(target, pointer, ExecuteEvents.endDragHandler);
                break;
            case "type":
                // Only the text is set, with no submit or end-edit events; the submit command
                // sends those.
                target.GetComponent<TMP_InputField>().text = value;
                break;
            case "submit":
                TMP_InputField field = target.GetComponent<TMP_InputField>();
                // onSubmit runs first, then onEndEdit, both with the field's current text.
                field.onSubmit.Invoke(field.text);
                field.onEndEdit.Invoke(field.text);
                break;
            case "set":
                // The component decides how the value is read: a float for a Slider, "true" or
                // "false" for a Toggle, and otherwise a dropdown option index.
                if (target.GetComponent<Slider>() != null)
                {
                    target.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
                }
                else if (target.GetComponent<Toggle>() != null)
                {
                    target.GetComponent<Toggle>().isOn = bool.Parse(value);
                }
                else
                {
                    target.GetComponent<TMP_Dropdown>().value = int.Parse(value);
                }
                break;
        }
    }

    /// <summary>
    /// The active object at PATH: its name, or Parent/Child names to tell it apart. A name may end
    /// in #N: the Nth active object of that name, in screen order.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The last name is matched against the object and each earlier name against the next
        // parent up. The first match in Active order wins, so "Player/Hand" finds a Hand whose
        // parent is Player, at any depth.
        return Active().FirstOrDefault(go => Matches(go.transform, names, names.Length - 1));
    }

    static bool Matches(Transform t, string[] names, int i)
    {
        // For "closeButton#2", step is ["closeButton", "2"], and t must be the second active
        // closeButton in Active order. An N past the count yields null, so nothing matches.
        string[] step = names[i].Split('#');
        if (t == null || t.name != step[0])
        {
            return false;
        }
        if (step.Length > 1 && Active().Where(go => go.name == step[0]).ElementAtOrDefault(int.Parse(step[1]) - 1) != t.gameObject)
        {
            return false;
        }
        // The match stops at the first name, so ancestors above the path go unchecked; a root's
        // null parent fails the test.
        return i == 0 || Matches(t.parent, names, i - 1);
    }

    static IEnumerable<GameObject> Active()
    {
        // Objects are walked depth-first from each active root, in Engine.Roots order; this is the
        // screen order that #N counts in.
        return Engine.Roots.Where(r => r.activeInHierarchy).SelectMany(r => Tree(r.transform));
    }

    static IEnumerable<GameObject> Tree(Transform t)
    {
        yield return t.gameObject;
        foreach (Transform child in t)
        {
            // The parent is already active, so checking activeSelf on the child is enough to skip
            // inactive subtrees.
            if (child.gameObject.activeSelf)
            {
                foreach (GameObject go in Tree(child))
                {
                    yield return go;
                }
            }
        }
    }

    /// <summary>
    /// The active scene's name, then each active object that shows text or takes input, indented
    /// by its depth, below the names of the objects that hold it. What a face-down card holds is
    /// not shown.
    /// </summary>
    public static string Screen()
    {
        StringBuilder text = new StringBuilder("Scene " + SceneManager.GetActiveScene().name + "\n");
        HashSet<Transform> named = new HashSet<Transform>();
        // The walk is depth-first, so a card's descendants come right after it; faceDown keeps the
        // last face-down card so that its contents are skipped.
        Transform faceDown = null;
        foreach (GameObject go in Active())
        {
            if (faceDown != null && go.transform.IsChildOf(faceDown))
            {
                continue;
            }
            string shown = Describe(go);
            faceDown = shown == " [face down]" ? go.transform : faceDown;
            if (shown != null)
            {
                List<Transform> line = new List<Transform>();
                // Collects the object's ancestors that have not been printed yet, so each holder's
                // name appears once, above its first described descendant.
                for (Transform t = go.transform; t != null && !named.Contains(t); t = t.parent)
                {
                    line.Insert(0, t);
                }
                int depth = 0;
                // The indent comes from how many ancestors the first unprinted transform has: a
                // root prints at 2 spaces, its child at 4.
                for (Transform t = line[0].parent; t != null; t = t.parent)
                {
                    depth++;
                }
                foreach (Transform t in line)
                {
                    named.Add(t);
                    // Only the described object gets its suffix; the lines above it carry names
                    // only.
                    text.Append(new string(' ', 2 * depth++ + 2)).Append(t.name).Append(t == go.transform ? shown : "").Append('\n');
                }
            }
        }
        return text.ToString();
    }

    static string Describe(GameObject go)
    {
        TMP_InputField input = go.GetComponent<TMP_InputField>();
        TMP_Dropdown dropdown = go.GetComponent<TMP_Dropdown>();
        Slider slider = go.GetComponent<Slider>();
        Toggle toggle = go.GetComponent<Toggle>();
        Button button = go.GetComponent<Button>();
        TMP_Text tmp = go.GetComponent<TMP_Text>();
        Text label = go.GetComponent<Text>();
        // Input, dropdown, slider and toggle take priority, and show only their kind and value.
        if (input != null)
        {
            return " [input] \"" + input.text + "\"";
        }
        if (dropdown != null)
        {
            // For example, " [dropdown 1] Easy | Hard": the selected index, then every option.
            return " [dropdown " + dropdown.value + "] " + string.Join(" | ", dropdown.options.Select(o => o.text));
        }
        if (slider != null)
        {
            return " [slider] " + slider.value.ToString(CultureInfo.InvariantCulture);
        }
        if (toggle != null)
        {
            return " [toggle] " + (toggle.isOn ? "on" : "off");
        }
        // TMP text is preferred over legacy Text; with neither, shown is empty.
        string shown = tmp != null ? " \"" + tmp.text + "\"" : label != null ? " \"" + label.text + "\"" : "";
        if (button != null)
        {
            return shown + (button.interactable ? " [button]" : " [button, disabled]");
        }
        if (go.GetComponent<DropZone>() != null)
        {
            // The zone is labelled with its parent's name, such as " [zone of Player]".
            return shown + " [zone of " + go.transform.parent.name + "]";
        }
        Card card = go.GetComponent<Card>();
        // A card counts as face down only when its hiding image exists, is enabled and is
        // activeSelf; its own text is then left out.
        if (card != null && card.cardHidingImage != null && card.cardHidingImage.enabled && card.cardHidingImage.gameObject.activeSelf)
        {
            return " [face down]";
        }
        // An object is marked draggable only when its begin-drag handler is an enabled Behaviour.
        if (go.GetComponent<IBeginDragHandler>() is Behaviour drag && drag.enabled)
        {
            return shown + " [draggable]";
        }
        if (go.GetComponent<IPointerClickHandler>() != null)
        {
            return shown + " [clickable]";
        }
        // An object with nothing to show returns null, so Screen skips it.
        return shown.Length > 0 ? shown : null;
    }

    /// <summary>
    /// Splits a command line at spaces; "double quotes" keep a name with spaces together.
    /// </summary>
    static List<string> Split(string line)
    {
        List<string> args = new List<string>();
        StringBuilder current = null;
        bool quoted = false;
        foreach (char c in line.Trim())
        {
            // A quote toggles quoted mode and also starts a token, so "" gives an empty argument,
            // and ab"c d" gives "abc d".
            if (c == '"')
            {
                quoted = !quoted;
                current = current ?? new StringBuilder();
            }
            else if (c == ' ' && !quoted)
            {
                // Spaces outside quotes end a token, and runs of spaces add no empty ones.
                if (current != null)
                {
                    args.Add(current.ToString());
                }
                current = null;
            }
            else
            {
                (current = current ?? new StringBuilder()).Append(c);
            }
        }
        // Flushes the last token; if a quote is never closed, the rest of the line stays one
        // argument.
        if (current != null)
        {
            args.Add(current.ToString());
        }
        return args;
    }
}
