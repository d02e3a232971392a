/*
 * Parses one command line into words, dispatches on the first word, and drives the running game's
 * UI the way a player would: it reads visible text, calls public methods, presses buttons, fills
 * fields, moves sliders and replays drag gestures. Every object is addressed by a slash-separated
 * path, rebuilt from PlayerHost.RootObjects on each lookup, so paths match the hierarchy as it is
 * at that moment. Run catches every failure and turns it into the closing "error:" line, so a bad
 * command ends with that line instead of an exception. Only "wait" leaves its closing line to the
 * caller. Drag is the one command that advances frames itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The player's commands, one line each: show, call, click, type, slide, drag, wait, pause,
/// resume, quit. They run on the main thread between frames; each one's output ends with a line
/// `ok` or `error: message`.
/// </summary>
public class Commands
{
    /// <summary>
    /// Done means the output is complete. Wait means the caller should run frames for WaitSeconds
    /// and print "ok" itself. Quit has already printed "ok".
    /// </summary>
    public enum Result { Done, Wait, Quit }

    /// <summary>A mistake in the command itself (not in the game): reported, not logged.</summary>
    class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    /// <summary>
    /// One word of the command line, with its quotes removed; End lets "type" take the raw rest of
    /// the line after it.
    /// </summary>
    struct Word
    {
        public string Text;
        public int End;     // the index in the line just after the word
    }

    /// <summary>
    /// One object from the hierarchy walk, paired with the path commands use to name it.
    /// </summary>
    class Entry
    {
        public GameObject Object;
        public string Path;
    }

    /// <summary>
    /// Receives all command output, including each closing "ok" or "error:" line.
    /// </summary>
    readonly TextWriter output;

    /// <summary>How long the last `wait` lets the frames run; the caller prints its `ok`.</summary>
    public double WaitSeconds { get; private set; }

    public Commands(TextWriter output)
    {
        this.output = output;
    }

    public Result Run(string line)
    {
        // An empty or all-whitespace line yields no words and returns without writing anything,
        // not even "ok". After this check words[0] always exists, which Arg relies on.
        List<Word> words = Split(line);
        if (words.Count == 0)
        {
            return Result.Done;
        }
        try
        {
            switch (words[0].Text)
            {
                case "show":
                    Expect(words, 1);
                    Show();
                    break;
                case "call":
                    Call(words);
                    break;
                case "click":
                    Expect(words, 2);
                    Click(words[1].Text);
                    break;
                case "type":
                    // Only the path is checked, so the text may contain spaces or be empty.
                    // TextAfter reads it from the raw line rather than from the split words, which
                    // keeps runs of spaces: for type name "a  b" the field gets a  b.
                    Arg(words, 1);
                    TypeText(words[1].Text, TextAfter(line, words[1]));
                    break;
                case "slide":
                    Expect(words, 3);
                    // A bad number fails in Convert with a message such as "not a Single: abc",
                    // since typeof(float).Name is Single.
                    Slide(words[1].Text, (float)Convert(words[2].Text, typeof(float)));
                    break;
                case "drag":
                    Expect(words, 3);
                    Drag(words[1].Text, words[2].Text);
                    break;
                case "wait":
                    Expect(words, 2);
                    // Returning here skips the "ok" below; the caller prints it once the frames
                    // have run.
                    WaitSeconds = (float)Convert(words[1].Text, typeof(float));
                    return Result.Wait;
                case "pause":
                    Expect(words, 1);
                    PlayerHost.ApplicationPause(true);
                    break;
                case "resume":
                    Expect(words, 1);
                    PlayerHost.ApplicationPause(false);
                    break;
                case "quit":
                    // Words after quit are not checked.
                    output.WriteLine("ok");
                    return Result.Quit;
                default:
                    throw new CommandError("unknown command " + words[0].Text);
            }
            output.WriteLine("ok");
        }
        catch (CommandError e)
        {
            output.WriteLine("error: " + e.Message);
        }
        catch (Exception e)
        {
            // Thrown by the game's code.
            if (e is TargetInvocationException && e.InnerException != null)
            {
                // Call's MethodInfo.Invoke wraps the game's exception, so the inner one is
                // reported under its own type name.
                e = e.InnerException;
            }
            // Unlike a CommandError, a game failure is logged with its stack trace before the
            // one-line report.
            Debug.Log(e);
            output.WriteLine("error: " + e.GetType().Name + ": " + OneLine(e.Message));
        }
        return Result.Done;
    }

    // show: the active objects holding a Text, InputField, Image or RawImage, then the dialog.
    void Show()
    {
        // Lines come out in tree order, a parent before its children and siblings in child order,
        // each as "path = value".
        foreach (Entry entry in AllObjects())
        {
            if (!entry.Object.activeInHierarchy)
            {
                continue;
            }
            string value = Value(entry.Object);
            if (value != null)
            {
                output.WriteLine(entry.Path + " = " + value);
            }
        }

        // The dialog is read from ShowPopUp.instance's fields rather than found by path. Unity's
        // null checks skip it when there is no instance, no panel, or the panel is hidden.
        ShowPopUp popUp = ShowPopUp.instance;
        if (popUp && popUp.popUpPanel && popUp.popUpPanel.activeInHierarchy)
        {
            var dialog = new StringBuilder("dialog = " + OneLine(popUp.messageText.text));
            // Only active labels are listed, so a one-button dialog shows a single bracket, for
            // example: dialog = Quit? [OK].
            foreach (Text label in new[] { popUp.oneButtonText, popUp.firstButtonText, popUp.secondButtonText })
            {
                if (label && label.gameObject.activeInHierarchy)
                {
                    dialog.Append(" [" + OneLine(label.text) + "]");
                }
            }
            output.WriteLine(dialog.ToString());
        }
    }

    /// <summary>
    /// Checks the components in a fixed order and reports only the first one found, so an object
    /// with both a Text and an Image shows its text. An Image or RawImage with nothing assigned
    /// shows "-". Null means the object is not listed.
    /// </summary>
    static string Value(GameObject go)
    {
        Text text = go.GetComponent<Text>();
        if (text)
        {
            return OneLine(text.text);
        }
        InputField input = go.GetComponent<InputField>();
        if (input)
        {
            return OneLine(input.text);
        }
        Image image = go.GetComponent<Image>();
        if (image)
        {
            return image.sprite ? image.sprite.name : "-";
        }
        RawImage rawImage = go.GetComponent<RawImage>();
        if (rawImage)
        {
            return rawImage.texture ? rawImage.texture.name : "-";
        }
        return null;
    }

    // call <target> <method> [args]: the target is a component type name (the first active object
    // holding one) or an object path; the method is a public one of that object's components.
    void Call(List<Word> words)
    {
        // Both words are required. Any further words become arguments, converted per parameter
        // below.
        string target = Arg(words, 1);
        string methodName = Arg(words, 2);
        string[] args = words.Skip(3).Select(w => w.Text).ToArray();

        Entry entry = null;
        Type named = null;
        // A target naming a component type wins over a path. The first active object in tree order
        // holding a component with that short type name is used, so when several objects hold one,
        // only the first is reachable by type name.
        foreach (Entry candidate in AllObjects())
        {
            if (!candidate.Object.activeInHierarchy)
            {
                continue;
            }
            Component held = candidate.Object.GetComponents<Component>().FirstOrDefault(c => c != null && c.GetType().Name == target);
            if (held != null)
            {
                entry = candidate;
                named = held.GetType();
                break;
            }
        }
        if (entry == null)
        {
            // Only when no active object holds such a type is the target read as a path, which
            // must then match exactly one active object or Find throws.
            entry = Find(target, true);
        }

        // The named component's methods come first, then those of the object's other components.
        string problem = null;
        // OrderBy is stable, so apart from the named component moving first, components keep their
        // GetComponents order. For a path target, named is null and the order is unchanged.
        foreach (Component component in entry.Object.GetComponents<Component>().OrderBy(c => c.GetType() == named ? 0 : 1))
        {
            foreach (MethodInfo method in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // Overloads are told apart only by name and argument count. Among several
                // candidates, the first whose arguments all convert is invoked.
                if (method.Name != methodName || parameters.Length != args.Length)
                {
                    continue;
                }
                object[] values = new object[args.Length];
                try
                {
                    for (int i = 0; i < args.Length; i++)
                    {
                        values[i] = Convert(args[i], parameters[i].ParameterType);
                    }
                }
                catch (CommandError e)
                {
                    // A conversion failure does not end the search; the last such message is
                    // reported if no method accepts the arguments.
                    problem = e.Message;
                    continue;
                }
                // An exception from the game's method surfaces as TargetInvocationException, which
                // Run unwraps.
                method.Invoke(component, values);
                return;
            }
        }
        throw new CommandError(problem ?? "no public method " + methodName + " with " + args.Length + " argument(s) on " + entry.Path);
    }

    /// <summary>
    /// Numbers use the invariant culture, so "0.5" parses on any locale and "0,5" does not. A
    /// GameObject or Component argument is an object path that may name an inactive object. A
    /// component argument is the first component on that object that is an instance of the type, so
    /// a base type also matches. Any other parameter type is rejected.
    /// </summary>
    object Convert(string text, Type type)
    {
        try
        {
            if (type == typeof(string))
            {
                return text;
            }
            if (type == typeof(int))
            {
                return int.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(long))
            {
                return long.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(float))
            {
                return float.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
        }
        catch (Exception e) when (e is FormatException || e is OverflowException)
        {
            // Both parse failures and out-of-range numbers end here: 3000000000 for an int gives
            // "not a Int32: 3000000000".
            throw new CommandError("not a " + type.Name + ": " + text);
        }
        if (type == typeof(GameObject))
        {
            return Find(text, false).Object;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            Entry entry = Find(text, false);
            Component component = entry.Object.GetComponents<Component>().FirstOrDefault(c => type.IsInstanceOfType(c));
            if (component == null)
            {
                throw new CommandError("no " + type.Name + " on " + entry.Path);
            }
            return component;
        }
        throw new CommandError("cannot pass a " + type.Name);
    }

    void Click(string path)
    {
        // The button must be active and interactable. Its onClick listeners are invoked directly,
        // without pointer events, so a hidden or non-interactable button is an error rather than a
        // silent no-op.
        Entry entry = Find(path, true);
        Button button = entry.Object.GetComponent<Button>();
        if (!button)
        {
            throw new CommandError("no Button on " + entry.Path);
        }
        if (!button.interactable)
        {
            throw new CommandError(entry.Path + " is not interactable");
        }
        button.onClick.Invoke();
    }

    void TypeText(string path, string text)
    {
        // Replaces the whole field text at once rather than typing characters; an empty text
        // clears the field.
        Entry entry = Find(path, true);
        InputField input = entry.Object.GetComponent<InputField>();
        if (!input)
        {
            throw new CommandError("no InputField on " + entry.Path);
        }
        input.text = text;
    }

    void Slide(string path, float value)
    {
        Entry entry = Find(path, true);
        Slider slider = entry.Object.GetComponent<Slider>();
        if (!slider)
        {
            throw new CommandError("no Slider on " + entry.Path);
        }
        slider.value = value;
    }

    // drag <path> <target>: the pointer events Unity sends for a drag from the object onto the
    // target, with frames between them.
    void Drag(string path, string targetPath)
    {
        Entry draggedEntry = Find(path, true);
        GameObject dragged = draggedEntry.Object;
        GameObject target = Find(targetPath, true).Object;
        // Only the dragged object is checked. A target with no drop handler still receives the
        // gesture, and its events simply reach no component.
        if (Handlers<IPointerDownHandler>(dragged).Count == 0 && Handlers<IBeginDragHandler>(dragged).Count == 0)
        {
            throw new CommandError("nothing to drag at " + draggedEntry.Path);
        }
        // World positions: the pointer starts at the dragged object's transform and ends at the
        // target's.
        Vector3 from = dragged.transform.position;
        Vector3 to = target.transform.position;
        // One event data object serves every event. Its position is the target's x and y from the
        // start, and pointerDrag names the dragged object so drop handlers can read what is
        // dropped.
        var data = new PointerEventData((EventSystem)null);
        data.position = new Vector2(to.x, to.y);
        data.pointerDrag = dragged;

        // The host's mouse position moves to the target only after the press and begin-drag
        // events. So the frame after the press runs with the pointer at the start, and the later
        // frames run with it at the target.
        PlayerHost.MousePosition = from;
        Send<IPointerDownHandler>(dragged, h => h.OnPointerDown(data));
        Frame();
        Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
        PlayerHost.MousePosition = to;
        Send<IDragHandler>(dragged, h => h.OnDrag(data));
        Frame();
        // Enter and drop reach the target before end-drag reaches the dragged object, so a drop
        // handler runs while the drag is still in progress.
        Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
        Send<IDropHandler>(target, h => h.OnDrop(data));
        Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
        Frame();
        Send<IPointerUpHandler>(dragged, h => h.OnPointerUp(data));
    }

    // Sends an event to the object's handlers as Unity's event system does: an exception in a
    // handler is logged and the gesture goes on.
    static void Send<T>(GameObject go, Action<T> send) where T : class
    {
        // Each handler gets its own try, so one failing handler stops neither the others nor the
        // rest of the gesture, and the command can still end with "ok".
        foreach (T handler in Handlers<T>(go))
        {
            try
            {
                send(handler);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    // The enabled components of an active object that handle an event.
    static List<T> Handlers<T>(GameObject go) where T : class
    {
        var handlers = new List<T>();
        // A destroyed or inactive object has no handlers, so events sent to it are dropped.
        if (!go || !go.activeInHierarchy)
        {
            return handlers;
        }
        foreach (Component component in go.GetComponents<Component>())
        {
            T handler = component as T;
            Behaviour behaviour = component as Behaviour;
            // Components that are not Behaviours have no enabled flag and always count.
            if (handler != null && (behaviour == null || behaviour.enabled))
            {
                handlers.Add(handler);
            }
        }
        return handlers;
    }

    static void Frame()
    {
        // About 33 ms of real time, then one PlayerHost.RunFrame. Drag calls this three times, so
        // a drag takes about a tenth of a second plus the frames' own time.
        Thread.Sleep(33);
        PlayerHost.RunFrame();
    }

    // Every object in tree order with its path; the second of siblings sharing a name is name#1.
    static List<Entry> AllObjects()
    {
        // Rebuilt on every call, inactive objects included, so each lookup sees the hierarchy as
        // it is now.
        var all = new List<Entry>();
        AddObjects(all, PlayerHost.RootObjects.ToList(), null);
        return all;
    }

    static void AddObjects(List<Entry> all, List<GameObject> siblings, string parentPath)
    {
        // Name counts are kept per sibling list: three children named Card become Card, Card#1 and
        // Card#2, while same-named objects under different parents keep their plain names.
        var seen = new Dictionary<string, int>();
        foreach (GameObject go in siblings)
        {
            // Destroyed objects are skipped before counting, so they take no number.
            if (!go)
            {
                continue;
            }
            int count;
            seen.TryGetValue(go.name, out count);
            seen[go.name] = count + 1;
            string name = count == 0 ? go.name : go.name + "#" + count;
            string path = parentPath == null ? name : parentPath + "/" + name;
            all.Add(new Entry { Object = go, Path = path });

            var children = new List<GameObject>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                children.Add(go.transform.GetChild(i).gameObject);
            }
            // Depth-first: an object's whole subtree is added before its next sibling.
            AddObjects(all, children, path);
        }
    }

    // An object path matches the full path or a path ending in "/" + path. Active objects rank
    // first, then a full match; two matches of the best rank are an error.
    static Entry Find(string path, bool mustBeActive)
    {
        var best = new List<Entry>();
        int bestRank = int.MaxValue;
        foreach (Entry entry in AllObjects())
        {
            bool full = entry.Path == path;
            // The suffix must start at a slash, so "OK" matches Panel/OK but not Panel/BackOK.
            if (!full && !entry.Path.EndsWith("/" + path, StringComparison.Ordinal))
            {
                continue;
            }
            // Ranks: 0 is active and full, 1 is active suffix, 2 is inactive full, 3 is inactive
            // suffix. With an active Canvas/Dialog/OK and an inactive root OK, the path "OK" ranks
            // them 1 and 2, so the active one wins.
            int rank = (entry.Object.activeInHierarchy ? 0 : 2) + (full ? 0 : 1);
            if (rank < bestRank)
            {
                bestRank = rank;
                best.Clear();
            }
            if (rank == bestRank)
            {
                best.Add(entry);
            }
        }
        if (best.Count == 0)
        {
            throw new CommandError("no object " + path);
        }
        if (best.Count > 1)
        {
            throw new CommandError(path + " matches " + string.Join(", ", best.Select(e => e.Path)));
        }
        // Active matches always outrank inactive ones, so this fails only when every match is
        // inactive.
        if (mustBeActive && !best[0].Object.activeInHierarchy)
        {
            throw new CommandError(best[0].Path + " is not active");
        }
        return best[0];
    }

    // Whitespace-separated words; double quotes group.
    static List<Word> Split(string line)
    {
        var words = new List<Word>();
        int i = 0;
        while (true)
        {
            while (i < line.Length && char.IsWhiteSpace(line[i]))
            {
                i++;
            }
            if (i >= line.Length)
            {
                return words;
            }
            var text = new StringBuilder();
            while (i < line.Length && !char.IsWhiteSpace(line[i]))
            {
                // A quote groups text but never ends a word: ab"c d"e gives the word abc de, and
                // "" gives an empty word. An unclosed quote runs to the end of the line.
                if (line[i] == '"')
                {
                    int close = line.IndexOf('"', i + 1);
                    if (close < 0)
                    {
                        close = line.Length;
                    }
                    text.Append(line, i + 1, close - i - 1);
                    i = Math.Min(close + 1, line.Length);
                }
                else
                {
                    text.Append(line[i++]);
                }
            }
            // End is the index just after the word, which TextAfter uses to take the raw rest of
            // the line.
            words.Add(new Word { Text = text.ToString(), End = i });
        }
    }

    // The rest of the line after a word (for `type`); one pair of surrounding quotes is removed.
    static string TextAfter(string line, Word word)
    {
        // Only leading whitespace is trimmed, so trailing spaces stay unless the text is quoted.
        // Quotes inside the text are kept, since only a pair at both ends is removed.
        string rest = line.Substring(word.End).TrimStart();
        if (rest.Length >= 2 && rest[0] == '"' && rest[rest.Length - 1] == '"')
        {
            rest = rest.Substring(1, rest.Length - 2);
        }
        return rest;
    }

    static string Arg(List<Word> words, int index)
    {
        // The command word is index 0, so the message names the command: "click" alone gives
        // "click: missing argument".
        if (index >= words.Count)
        {
            throw new CommandError(words[0].Text + ": missing argument");
        }
        return words[index].Text;
    }

    static void Expect(List<Word> words, int count)
    {
        // count includes the command word, so Expect(words, 3) accepts exactly two arguments. It
        // first checks that the last one exists, then that nothing follows it.
        Arg(words, count - 1);
        if (words.Count > count)
        {
            throw new CommandError(words[0].Text + ": too many arguments");
        }
    }

    static string OneLine(string text)
    {
        // Carriage returns are dropped and line feeds become a literal backslash-n, so a two-line
        // message prints on one line; null prints as nothing.
        return text == null ? "" : text.Replace("\r", "").Replace("\n", "\\n");
    }
}
