// The player's clicks, one a line, as shared with Unity's EventSystem and the scene's UnityEvents:
//   Class.Method [arg …] | Class@ObjectName.Method [arg …]   a method of the one live object of Class (or of the one on ObjectName)
//   click ObjectName | drag ObjectName TargetName | type ObjectName text | set ObjectName value | wait SECONDS | show
// Arguments: strings, ints, floats, bools, enums, x,y,z for a Vector3, @ObjectName for a live object or component;
// "double quotes" hold spaces.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Carries out each line on the live scene by calling the handlers on the named object's own
/// components directly, with no raycast, so an object still gets the event when something covers
/// it.
/// </summary>
public static class Clicks
{
    /// <summary>
    /// Game seconds of frames run after a line; a wait line returns its own count and a show line
    /// returns 0, so show runs no frames.
    /// </summary>
    public const float SecondsAfterEachLine = 2f;

    /// <summary>Carries out one line, then runs frames for 2 game seconds (a wait line runs its own).</summary>
    public static void Run(string line)
    {
        line = line.Trim();
        // A blank line is skipped without running any frames.
        if (line.Length == 0) return;
        Console.WriteLine("> " + line);
        float seconds = SecondsAfterEachLine;
        // If Do throws, seconds keeps the default, so frames still run for 2 seconds after a
        // failed line.
        try { seconds = Do(line); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        // Runs even after an error, so the scene moves on as it would after any other line.
        FrameLoop.RunSeconds(seconds);
    }

    static float Do(string line)
    {
        List<string> words = Split(line);
        // rest is the raw text after the first space, quotes kept: "click \"Button Play\"" gives
        // rest "\"Button Play\"", which Unquote turns into the name Button Play.
        string rest = words.Count > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : "";
        switch (words[0])
        {
            case "wait": return float.Parse(rest, CultureInfo.InvariantCulture);
            case "show": Show(); return 0f;
            case "click": Click(Named(Unquote(rest))); break;
            case "drag": Drag(Named(words[1]), Named(words[2])); break;
            // The words from the third on are joined with single spaces, so "type Name a  b" types
            // "a b", while a quoted "a  b" keeps both spaces.
            case "type": Type(Named(words[1]).GetComponent<InputField>(), words.Count > 2 ? string.Join(" ", words.Skip(2)) : ""); break;
            case "set": Set(Named(words[1]), words[2]); break;
            default: Call(words[0], words.Skip(1).ToList()); break;
        }
        return SecondsAfterEachLine;
    }

    // ---- what the EventSystem raises ----

    public static void Click(GameObject target)
    {
        // One event data object serves down, up and click, raised in that order on the target's
        // components only, not its parents'.
        var data = Pointer();
        foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
    }

    public static void Drag(GameObject dragged, GameObject target)
    {
        var data = Pointer();
        // Begin and a single drag step run on the dragged object; the target then gets only
        // OnPointerEnter before the drag ends.
        foreach (IBeginDragHandler h in dragged.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        foreach (IDragHandler h in dragged.GetComponents<IDragHandler>()) h.OnDrag(data);
        FrameLoop.RunSeconds(0.1f);    // the pointer takes some frames to reach the target (a drag may wait to see where it goes)
        foreach (IPointerEnterHandler h in target.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
        foreach (IEndDragHandler h in dragged.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
    }

    public static void Type(InputField field, string text)
    {
        field.text = text;
        // onEndEdit is invoked by hand because setting text alone does not raise it.
        field.onEndEdit.Invoke(text);
    }

    public static void Set(GameObject target, string value)
    {
        // The first control found wins, in the order Slider, Toggle, Dropdown; setting the value
        // through its property calls the control's onValueChanged listeners.
        if (target.GetComponent<Slider>() != null) target.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
        else if (target.GetComponent<Toggle>() != null) target.GetComponent<Toggle>().isOn = bool.Parse(value);
        else if (target.GetComponent<Dropdown>() != null) target.GetComponent<Dropdown>().value = int.Parse(value);
        else throw new ArgumentException(target.name + " has no Slider, Toggle or Dropdown");
    }

    /// <summary>What is on screen: the active scene, then each active Text's object name and text.</summary>
    public static string Show()
    {
        var screen = new StringBuilder("Scene: " + SceneManager.GetActiveScene().name + "\n");
        // Objects are listed in FrameLoop.Objects order, and a Text is printed only if its object
        // is active in the hierarchy, the component is enabled and its text is non-empty.
        foreach (GameObject go in FrameLoop.Objects())
            foreach (Text text in go.GetComponents<Text>())
                if (go.activeInHierarchy && text.enabled && text.text.Length > 0) screen.Append("  " + go.name + ": " + text.text + "\n");
        Console.Write(screen);
        return screen.ToString();
    }

    static PointerEventData Pointer() { return new PointerEventData(EventSystem.current); }

    // ---- calls ----

    static void Call(string target, List<string> args)
    {
        int dot = target.LastIndexOf('.');
        if (dot < 0) throw new ArgumentException("no such click: " + target);
        string typeName = target.Substring(0, dot), objectName = null, methodName = target.Substring(dot + 1);
        int at = typeName.IndexOf('@');
        if (at >= 0) { objectName = typeName.Substring(at + 1); typeName = typeName.Substring(0, at); }
        // The class is looked up first in the game's own assembly, then as UnityEngine.<name>.
        Type type = typeof(GameIntro).Assembly.GetType(typeName) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + typeName);
        if (type == null || !typeof(Component).IsAssignableFrom(type)) throw new ArgumentException("no class " + typeName);
        // FindObjectsOfType returns only active objects, so the object a call names must be live.
        Component[] live = Object.FindObjectsOfType(type).Cast<Component>().Where(c => objectName == null || c.name == objectName).ToArray();
        if (live.Length == 0) throw new ArgumentException("no live object of class " + typeName + (objectName == null ? "" : " on " + objectName));
        if (live.Length > 1) throw new ArgumentException(live.Length + " live objects of class " + typeName + ": name one with " + typeName + "@ObjectName");
        // The candidates are the methods of that name, public or not, whose required parameter
        // count is at most the number of arguments and whose total count is at least that number;
        // they are tried in GetMethods order and the first whose arguments convert is called.
        foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= args.Count && m.GetParameters().Length >= args.Count))
        {
            object[] values;
            if (!TryConvert(method.GetParameters(), args, out values)) continue;
            // An exception thrown inside the method comes back wrapped as
            // TargetInvocationException, which Run unwraps and logs.
            method.Invoke(live[0], values);
            return;
        }
        throw new ArgumentException("no method " + typeName + "." + methodName + " taking " + args.Count + " such argument(s)");
    }

    static bool TryConvert(ParameterInfo[] parameters, List<string> args, out object[] values)
    {
        values = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            // Only trailing optional parameters can be missing, so their default values fill them.
            if (i >= args.Count) { values[i] = parameters[i].DefaultValue; continue; }
            Type p = parameters[i].ParameterType;
            string a = args[i];
            CultureInfo c = CultureInfo.InvariantCulture;
            int n; float f; bool b;
            // An @ argument is resolved before the parameter type is checked, so a string
            // parameter cannot take a literal that starts with @.
            if (a.StartsWith("@"))
            {
                GameObject go = FindAll(a.Substring(1));
                if (go == null) return false;
                if (p == typeof(GameObject)) values[i] = go;
                else if (typeof(Component).IsAssignableFrom(p) && go.GetComponent(p) != null) values[i] = go.GetComponent(p);
                else return false;
            }
            else if (p == typeof(string)) values[i] = a;
            else if (p == typeof(int) && int.TryParse(a, NumberStyles.Integer, c, out n)) values[i] = n;
            else if (p == typeof(float) && float.TryParse(a, NumberStyles.Float, c, out f)) values[i] = f;
            else if (p == typeof(bool) && bool.TryParse(a, out b)) values[i] = b;
            else if (p.IsEnum && Enum.IsDefined(p, a)) values[i] = Enum.Parse(p, a);
            else if (p == typeof(Vector3) && a.Split(',').Length == 3)
            {
                float[] xyz = a.Split(',').Select(x => float.Parse(x, c)).ToArray();
                values[i] = new Vector3(xyz[0], xyz[1], xyz[2]);
            }
            else return false;
        }
        return true;
    }

    static GameObject Named(string name)
    {
        // Takes the first active object with the name, in FrameLoop.Objects order.
        GameObject go = FrameLoop.Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        if (go == null) throw new ArgumentException("no active object named " + name);
        return go;
    }

    // Arguments may name inactive objects (a panel that is about to open).
    static GameObject FindAll(string name)
    {
        // OrderBy is stable, so active matches come first, then inactive ones, each group in
        // FrameLoop.Objects order.
        return FrameLoop.Objects().OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault(g => g.name == name);
    }

    /// <summary>
    /// Strips only one pair of outer quotes, and only when the string has at least two characters.
    /// </summary>
    static string Unquote(string s) { return s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s; }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char ch in line)
        {
            // A quote toggles quoting and is dropped but still marks the word as present, so ""
            // becomes an empty word; a space inside quotes stays in the word.
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (ch == ' ' && !quoted) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(ch); any = true; }
        }
        // The last word has no space after it, so it is added here.
        if (any) words.Add(word.ToString());
        return words;
    }
}
