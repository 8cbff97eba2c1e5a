/*
 * Drives the game from typed commands. The constructor resets the engine, sends its output to a
 * HostWriter and loads a scene, and each Run parses one command and then either steps the engine
 * in 1/30 s frames or simulates a touch. Every printed line passes through Print. Ordinary lines
 * go into a shared buffer. Lines of the form "[Label NAME] text" are gathered by name, and Guard
 * appends them once per name, in first-seen order and with the last text. Guard also turns an
 * exception into a single error line, so a failing command still returns its output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Runs the game on typed commands: builds the scenes, steps 30 frames a game second and gives back
/// what was printed. Label changes are gathered and printed once per command, with their last text.
/// </summary>
public class GameHost
{
    /// <summary>
    /// One frame's length. Wait turns seconds into frames by multiplying by 30, so "wait 1.5" steps
    /// 45 frames.
    /// </summary>
    const float Frame = 1f / 30f;

    readonly StringBuilder output = new StringBuilder();
    /// <summary>
    /// labelOrder keeps each label name in the order it first appeared, and labels keeps its latest
    /// text. Guard empties both after every command.
    /// </summary>
    readonly List<string> labelOrder = new List<string>();
    readonly Dictionary<string, string> labels = new Dictionary<string, string>();
    /// <summary>
    /// Set only by the quit command.
    /// </summary>
    bool quit;

    /// <summary>What was printed while the game launched (scene 0 and its first frame).</summary>
    public string Startup { get; private set; }

    public bool Quit
    {
        // True after the quit command or once the engine reports a quit request. A running wait
        // checks it before each frame and stops early.
        get { return quit || EngineHost.QuitRequested; }
    }

    /// <summary>`scene` names a level scene to start in alone, as a development build played from the editor.</summary>
    public GameHost(string saveDir, int seed = 0, string scene = null)
    {
        EngineHost.Reset();
        // CreateDirectory does nothing if the folder already exists, so an earlier save directory
        // is reused.
        Directory.CreateDirectory(saveDir);
        EngineHost.PersistentDataPath = saveDir;
        EngineHost.Seed(seed);
        // The writer is installed before the boot runs inside Guard, so launch output reaches
        // Print and ends up in Startup.
        EngineHost.Output = new HostWriter(this);
        Startup = Guard(() =>
        {
            BootScene.Register();
            if (scene != null)
                EngineHost.LoadScene(scene);
            else
                EngineHost.LoadScene(0);
            // One frame is stepped after the load, so the first frame's output is also part of
            // Startup.
            EngineHost.Step(Frame);
        });
    }

    /// <summary>Runs one command and returns what was printed during it.</summary>
    public string Run(string command)
    {
        // Trimming makes " wait 2 " parse like "wait 2". A blank line becomes the empty verb,
        // which does nothing.
        return Guard(() => Execute(command.Trim()));
    }

    string Guard(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Errors thrown through reflection calls arrive wrapped in TargetInvocationException.
            // The inner exception is reported so the line names the real error.
            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Print("[Host] error: " + inner.GetType().Name + ": " + inner.Message);
        }
        // Labels are flushed after any error line, so label changes made before a failure still
        // appear. They are appended straight to the buffer, not through Print, so they are not
        // gathered again.
        foreach (string name in labelOrder)
            output.Append("[Label ").Append(name).Append("] ").Append(labels[name]).Append('\n');
        labelOrder.Clear();
        labels.Clear();
        // Clearing the buffer makes each call return only its own output.
        string s = output.ToString();
        output.Clear();
        return s;
    }

    void Execute(string command)
    {
        // Splits at the first space. "press jump" gives the verb "press" and the argument "jump".
        // "screen" has no space, so the whole text is the verb and the argument is empty.
        int sp = command.IndexOf(' ');
        string verb = sp < 0 ? command : command.Substring(0, sp);
        string arg = sp < 0 ? string.Empty : command.Substring(sp + 1).Trim();
        switch (verb)
        {
            case "wait":
                float seconds;
                // The invariant culture makes "0.5" parse with a dot on any system locale. Text
                // that is not a number prints a hint and steps no frame.
                if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
                {
                    Print("[Host] wait needs seconds");
                    return;
                }
                // Seconds are rounded to a whole frame count. Zero or negative seconds give a
                // count below one, so no frame is stepped.
                for (int i = (int)Math.Round(seconds * 30); i > 0 && !Quit; i--)
                    EngineHost.Step(Frame);
                break;
            case "press":
            case "release":
                Press(arg, verb == "press");
                break;
            case "click":
                Click(arg);
                break;
            case "buttons":
                Print(string.Join(", ", Buttons()));
                break;
            case "screen":
                Screen();
                break;
            case "quit":
                quit = true;
                break;
            case "":
                break;
            default:
                Print("[Host] unknown command: " + command);
                break;
        }
    }

    /// <summary>A touch on the on-screen control (its MobileButton).</summary>
    void Press(string control, bool down)
    {
        // A control's type is kept in MobileButton's non-public instance field "button". It is
        // read by reflection, and its ToString is compared with the argument ignoring case.
        FieldInfo f = typeof(MobileButton).GetField("button", BindingFlags.Instance | BindingFlags.NonPublic);
        foreach (MobileButton b in UnityEngine.Object.FindObjectsOfType<MobileButton>())
        {
            // Only active controls match. The first match is pressed or released and then settled;
            // if nothing matches, a message is printed and no frame runs.
            if (b.gameObject.activeInHierarchy && f.GetValue(b).ToString().Equals(control, StringComparison.OrdinalIgnoreCase))
            {
                UICamera.Press(b.gameObject, down);
                Settle();
                return;
            }
        }
        Print("[Host] no active control " + control);
    }

    /// <summary>A tap on the first active object of that name (none if its collider is off).</summary>
    void Click(string name)
    {
        GameObject go = null;
        // Active lists roots first and then children in order, so when names repeat, the first
        // object in that order is clicked.
        foreach (GameObject g in Active())
        {
            if (g.name == name)
            {
                go = g;
                break;
            }
        }
        if (go == null)
        {
            Print("[Host] no active object named " + name);
            return;
        }
        Collider c = go.GetComponent<Collider>();
        // An object with no collider is still clicked. Only a collider that is present but
        // disabled blocks the tap.
        if (c != null && !c.enabled)
        {
            Print("[Host] " + name + " is disabled");
            return;
        }
        UICamera.Click(go);
        Settle();
    }

    /// <summary>Two frames after a touch: the game reacts, then what it showed gets its Start.</summary>
    void Settle()
    {
        // Press and Click both end here, so whatever these two frames print belongs to that
        // command's result.
        EngineHost.Step(Frame);
        EngineHost.Step(Frame);
    }

    /// <summary>The active objects that take a tap now.</summary>
    public List<string> Buttons()
    {
        List<string> names = new List<string>();
        foreach (GameObject go in Active())
        {
            Collider c = go.GetComponent<Collider>();
            UIButton b = go.GetComponent<UIButton>();
            // Only GUI widgets take a tap: a level trigger with OnClick (SmartTrigger) is no button.
            bool tap = b != null ? b.isEnabled
                : go.GetComponent<UIToggle>() != null || go.GetComponent<UISimpleButton>() != null
                || c != null && c.enabled && go.GetComponent<UIWidget>() != null && HasOnClick(go);
            // A UIButton counts when isEnabled is true. A UIToggle or UISimpleButton counts as it
            // is. Any other object needs an enabled collider, a UIWidget and some OnClick method.
            // In every case, a disabled collider removes the object from the list.
            if (tap && (c == null || c.enabled))
                names.Add(go.name);
        }
        return names;
    }

    static bool HasOnClick(GameObject go)
    {
        foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
            if (m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                return true;
        return false;
    }

    void Screen()
    {
        // Prints the enabled labels of active objects in walk order, then the game state, the GUI
        // animator's state, the camera, the six audio channels and the player.
        foreach (GameObject go in Active())
        {
            UILabel l = go.GetComponent<UILabel>();
            if (l != null && l.enabled)
                Print(go.name + ": " + l.text);
        }
        GameManager gm = GameManager.Instance;
        Print("State: " + (gm != null ? gm.CurrentState.ToString() : "none"));
        if (gm != null)
            Print("GUI: " + GameManager.GUI.GetComponent<Animator>().CurrentState);
        Camera cam = Camera.main;
        if (cam != null)
        {
            Vector3 c = cam.transform.position;
            Print(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Camera: field of view {0:0.0}, ({1:0.00}, {2:0.00}, {3:0.00})",
                cam.fieldOfView, c.x, c.y, c.z));
        }
        AudioManager audio = GameManager.Audio;
        if (audio != null)
        {
            // Names and sources are paired by index, so the two arrays must keep the same order
            // and length.
            string[] names = { "BGM", "BGS", "SE1", "SE2", "SE3", "SE4" };
            AudioSource[] sources = { audio.BGM, audio.BGS, audio.SE1, audio.SE2, audio.SE3, audio.SE4 };
            for (int i = 0; i < names.Length; i++)
                Print("Audio " + names[i] + ": " + (sources[i].clip != null ? sources[i].clip.name : "no clip")
                    + (sources[i].isPlaying ? ", playing" : ", stopped") + (sources[i].mute ? ", muted" : ", not muted"));
        }
        PlayerController p = GameManager.Player;
        if (p != null)
        {
            Vector3 v = p.transform.position;
            // The player line shows the state machine's current state type, or "-" when there is
            // no machine or no current state, and adds " dead" when the player is not alive.
            object state = p.Machine != null ? p.Machine.currentState : null;
            Print(string.Format(System.Globalization.CultureInfo.InvariantCulture, "Player: ({0:0.00}, {1:0.00}, {2:0.00}) {3}{4}",
                v.x, v.y, v.z, state != null ? state.GetType().Name : "-", p.Alive ? "" : " dead"));
        }
    }

    /// <summary>Every active object, roots first then depth first in child order.</summary>
    static List<GameObject> Active()
    {
        List<GameObject> list = new List<GameObject>();
        // A walk starts only from parentless transforms, so each object is listed once, under its
        // own root.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null)
                Walk(t, list);
        return list;
    }

    static void Walk(Transform t, List<GameObject> list)
    {
        // An inactive object ends its branch, and its children are skipped with it.
        if (!t.gameObject.activeInHierarchy)
            return;
        list.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
            Walk(t.GetChild(i), list);
    }

    void Print(string line)
    {
        // "[Label Score] 120" gives the name "Score" (starting at index 7, after "[Label ") and
        // the text "120". Without "] ", the last character counts as the closer, so "[Label X]"
        // gives the name "X" and empty text.
        if (line.StartsWith("[Label "))
        {
            int end = line.IndexOf("] ");
            if (end < 0)
                end = line.Length - 1;
            string name = line.Substring(7, end - 7);
            if (!labels.ContainsKey(name))
                labelOrder.Add(name);
            labels[name] = end + 2 <= line.Length ? line.Substring(end + 2) : string.Empty;
            return;
        }
        output.Append(line).Append('\n');
    }

    /// <summary>Takes the engine's printed lines.</summary>
    class HostWriter : TextWriter
    {
        /// <summary>
        /// Lines written with WriteLine(string) become one Print call each.
        /// </summary>
        readonly GameHost host;

        public HostWriter(GameHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// TextWriter declares Encoding as abstract, so a subclass has to supply it.
        /// </summary>
        public override Encoding Encoding
        {
            get { return Encoding.UTF8; }
        }

        public override void WriteLine(string value)
        {
            host.Print(value);
        }
    }
}
