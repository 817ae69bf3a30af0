// The start: does Unity's part and no more. Starts the game-server stand-in (unless
// STANDIN_WEB_HOST is set), creates the start object, runs the player loop and reads commands:
//   click <label>                  IMGUI button (label with spaces where the code has "\n")
//   send <object> <Method> [arg]   SendMessage(Method, arg) to the object: a name or path as
//                                  GameObject.Find takes it ("a/b/c"), or a path printed by
//                                  `screen` ("a/b#2/c": the second active sibling named b).
//                                  `send <button path> OnClick` is an NGUI press; it is ignored
//                                  while the object's UIButton is disabled. An argument of a
//                                  component type (OnTriggerEnter's Collider) is the object at that
//                                  path: `send Stadio_indoor/Goal OnTriggerEnter Ball`.
//   hover <object>                 the pointer is over the object (UICamera.hoveredObject: where a
//                                  drag ends, `send <item> OnDragEnd`); no object: over nothing
//   frames <n>                     n frames
//   servererror <code>             the game-server stand-in answers every request with this
//                                  error code from now on (0: no more errors)
//   buttons                        the buttons of the last OnGUI pass
//   screen                         the active menu contents (UIMenu.IMenuContent) with their
//                                  visible labels, buttons, toggles, sliders and the handlers
//                                  their prefabs' buttons call; with no content
//                                  (mptest) the buttons of the last OnGUI pass
//   quit                           (also at the end of input)
// After each command it runs until idle; Debug.Log lines are printed as they are logged.
// The host's own lines start with "[host]"; `screen` prints its own block (see PrintScreen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "game";
        if (mode != "game" && mode != "mptest" && mode != "testnumbake")
        {
            Console.WriteLine("usage: host [game|mptest|testnumbake]");
            return 2;
        }

        GameServer.StandInServer server = null;
        string web = Environment.GetEnvironmentVariable("STANDIN_WEB_HOST");
        if (string.IsNullOrEmpty(web))
        {
            server = StartServer(out web);
            runningServer = server;
            Environment.SetEnvironmentVariable("STANDIN_WEB_HOST", web);
        }
        Console.WriteLine("[host] game server " + web);

        // Unity seeds its random generator anew at each start; STANDIN_RANDOM_SEED gives a known one.
        string seed = Environment.GetEnvironmentVariable("STANDIN_RANDOM_SEED");
        UnityEngine.Random.InitState(string.IsNullOrEmpty(seed) ? Environment.TickCount : int.Parse(seed, CultureInfo.InvariantCulture));
        try
        {
            bool created = mode == "mptest" ? CreateMptest() : mode == "testnumbake" ? CreateTestnumbake() : CreateBoot();
            if (!created) return 1;
            EngineLoop.RunUntilIdle();
            Debug.TakeLog();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                if (line == "quit") break;
                Console.WriteLine("[host] > " + line);
                Run(line);
                // The game keeps running between two inputs: at least one frame passes.
                EngineLoop.Frame();
                EngineLoop.RunUntilIdle();
                Debug.TakeLog();
                if (EngineLoop.LastClick != ClickOutcome.None && EngineLoop.LastClick != ClickOutcome.Pending) ReportClick();
            }
            // Quitting, as Unity does: OnApplicationQuit, then the PlayerPrefs are written.
            EngineLoop.ApplicationQuit();
            Debug.TakeLog();
            return 0;
        }
        finally
        {
            StopServer(server);
        }
    }

    static GameServer.StandInServer runningServer;

    static void Run(string line)
    {
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        EngineLoop.LastClick = ClickOutcome.None;
        switch (command)
        {
            case "click":
                EngineLoop.ClickButton(rest);
                break;
            case "send":
                Send(rest);
                break;
            case "hover":
                UICamera.hoveredObject = rest.Length == 0 ? null : Resolve(rest);
                Console.WriteLine(UICamera.hoveredObject != null ? "[host] pointer over '" + rest + "'" : "[host] pointer over nothing");
                break;
            case "frames":
                int n;
                if (int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n >= 0) EngineLoop.Frames(n);
                else Console.WriteLine("[host] frames needs a number");
                break;
            case "buttons":
                PrintButtons();
                break;
            case "screen":
                PrintScreen();
                break;
            case "servererror":
                int code;
                if (runningServer == null) Console.WriteLine("[host] the game server is not this host's (STANDIN_WEB_HOST)");
                else if (int.TryParse(rest, NumberStyles.Integer, CultureInfo.InvariantCulture, out code)) runningServer.ForcedErrorCode = code;
                else Console.WriteLine("[host] servererror needs an error code (0: none)");
                break;
            default:
                Console.WriteLine("[host] unknown command: " + command);
                break;
        }
    }

    static void ReportClick()
    {
        string label = EngineLoop.LastClickLabel;
        switch (EngineLoop.LastClick)
        {
            case ClickOutcome.Clicked: Console.WriteLine("[host] clicked '" + label + "'"); break;
            case ClickOutcome.Disabled: Console.WriteLine("[host] button '" + label + "' is disabled: click ignored"); break;
            case ClickOutcome.NotFound: Console.WriteLine("[host] no button '" + label + "'"); break;
        }
    }

    static void PrintButtons()
    {
        if (EngineLoop.GuiButtons.Count == 0) Console.WriteLine("[host] no buttons");
        foreach (DrawnButton b in EngineLoop.GuiButtons)
            Console.WriteLine("[host] " + (b.enabled ? "[enabled]  " : "[disabled] ") + b.label);
    }

    // send <object> <Method> [arg]; a name with spaces can be quoted.
    static void Send(string rest)
    {
        string objectName = NextToken(ref rest);
        string method = NextToken(ref rest);
        if (string.IsNullOrEmpty(objectName) || string.IsNullOrEmpty(method))
        {
            Console.WriteLine("[host] send <object> <Method> [arg]");
            return;
        }
        GameObject go = Resolve(objectName);
        if (go == null)
        {
            Console.WriteLine("[host] no active object '" + objectName + "'");
            return;
        }
        UIButton button = go.GetComponent<UIButton>();
        if (method == "OnClick" && button != null && !button.isEnabled)
        {
            Console.WriteLine("[host] button '" + objectName + "' is disabled: OnClick ignored");
            return;
        }
        if (!HasReceiver(go, method))
        {
            Console.WriteLine("[host] no " + method + " on '" + objectName + "'");
            return;
        }
        if (rest.Length == 0)
        {
            go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            Console.WriteLine("[host] sent " + method + " to '" + objectName + "'");
            return;
        }
        object arg = rest;
        ParameterInfo[] ps = EngineLoop.MessageParameters(go, method);
        if (ps.Length > 0)
        {
            arg = Convert(rest, ps[0].ParameterType);
            if (arg == null)
            {
                Console.WriteLine("[host] '" + rest + "' is not a " + ps[0].ParameterType.Name);
                return;
            }
        }
        go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        Console.WriteLine("[host] sent " + method + " " + rest + " to '" + objectName + "'");
    }

    static bool HasReceiver(GameObject go, string method)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == method && m.GetParameters().Length <= 1) return true;
        return false;
    }

    #region Object paths

    // The active root objects, in creation order.
    static List<Transform> Roots()
    {
        List<Transform> roots = new List<Transform>();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
        {
            Transform t = (Transform)o;
            if (t.parent == null) roots.Add(t);
        }
        return roots;
    }

    static List<Transform> ActiveChildren(Transform t)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        return list;
    }

    // "a/b/c" from the root; a segment gets "#n" when it is the n-th (n > 1) active sibling of
    // that name, so every printed path names one object.
    static string PathOf(Transform t)
    {
        List<Transform> level = t.parent == null ? Roots() : ActiveChildren(t.parent);
        int n = 0;
        foreach (Transform s in level)
        {
            if (s.name == t.name) n++;
            if (s == t) break;
        }
        string segment = n > 1 ? t.name + "#" + n : t.name;
        return t.parent == null ? segment : PathOf(t.parent) + "/" + segment;
    }

    // A path as PathOf prints it (walked from the roots), else what GameObject.Find finds.
    static GameObject Resolve(string path)
    {
        string[] parts = Array.FindAll(path.Split('/'), p => p.Length > 0);
        Transform found = parts.Length > 0 ? Walk(Roots(), parts, 0) : null;
        return found != null ? found.gameObject : GameObject.Find(path);
    }

    static Transform Walk(List<Transform> level, string[] parts, int i)
    {
        string name = parts[i];
        int index = 0, hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), NumberStyles.None, CultureInfo.InvariantCulture, out index)) name = name.Substring(0, hash);
        else index = 0;
        int seen = 0;
        foreach (Transform t in level)
        {
            if (t.name != name) continue;
            seen++;
            if (index > 0 && seen != index) continue;
            Transform r = i == parts.Length - 1 ? t : Walk(ActiveChildren(t), parts, i + 1);
            if (r != null || index > 0) return r;
        }
        return null;
    }

    static string Quoted(string path) { return path.IndexOf(' ') >= 0 ? "\"" + path + "\"" : path; }

    #endregion

    #region Screen

    // For each active menu content (a component deriving from UIMenu.IMenuContent):
    //   [content] <class> (<path>)
    //     label <object>: <text>                   enabled, not transparent, non-empty text
    //     button <object> (<path>) [disabled] -> <Class.Method, ...>
    //                                              `send <path> OnClick` presses it (runs onClick)
    //     toggle <object> (<path>): on|off         `send <path> OnClick` flips it
    //     slider <object> (<path>): <value>
    //     draggable <object> (<path>): <sprite>    `send <path> OnDragStart`, `hover <surface>`,
    //                                              `send <path> OnDragEnd` drops it there
    //     send <path> <Method>                     a handler a prefab's button would call: a
    //                                              method with no argument named On...Click(ed),
    //                                              On...Press(ed), of a game component that holds
    //                                              no UIButton and that no button calls (a
    //                                              button's line stands for it)
    // Each widget is listed under the nearest content above it; only active objects are shown.
    // With no active content: the IMGUI buttons (as `buttons`).
    static void PrintScreen()
    {
        Type content = ContentType();
        List<Component> contents = new List<Component>();
        if (content != null)
            foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(content)) contents.Add((Component)o);
        if (contents.Count == 0)
        {
            PrintButtons();
            return;
        }
        foreach (Component c in contents)
        {
            Console.WriteLine("[content] " + c.GetType().Name + " (" + Quoted(PathOf(c.transform)) + ")");
            HashSet<string> wired = new HashSet<string>();
            foreach (UIButton b in c.GetComponentsInChildren<UIButton>()) wired.UnionWith(b.onClick.ConvertAll(d => d.ToString()));
            foreach (Component w in c.GetComponentsInChildren<Component>())
            {
                if (NearestContent(w.transform, content) != c) continue;
                string line = WidgetLine(w);
                if (line != null) Console.WriteLine("  " + line);
                if (w.GetType().Assembly != content.Assembly || w.GetComponent<UIButton>() != null) continue;
                SortedSet<string> handlers = new SortedSet<string>();
                foreach (MethodInfo m in w.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetParameters().Length == 0 && Handler.IsMatch(m.Name) && !wired.Contains(w.GetType().Name + "." + m.Name)) handlers.Add(m.Name);
                foreach (string h in handlers) Console.WriteLine("  send " + Quoted(PathOf(w.transform)) + " " + h);
            }
        }
        if (EngineLoop.GuiButtons.Count > 0) PrintButtons();
    }

    static readonly System.Text.RegularExpressions.Regex Handler = new System.Text.RegularExpressions.Regex("^On[A-Za-z]*(Click|Clicked|Press|Pressed)$");

    static string WidgetLine(Component w)
    {
        string path = Quoted(PathOf(w.transform));
        UILabel label = w as UILabel;
        if (label != null)
            return label.enabled && label.alpha > 0f && !string.IsNullOrEmpty(label.text)
                ? "label " + w.name + ": " + label.text.Replace("\r", "").Replace("\n", "\\n") : null;
        UIButton button = w as UIButton;
        if (button != null)
        {
            string calls = string.Join(", ", button.onClick.ConvertAll(d => d.ToString()));
            return "button " + w.name + " (" + path + ")" + (button.isEnabled ? "" : " [disabled]") + (calls.Length > 0 ? " -> " + calls : "");
        }
        UIDragDropItem item = w as UIDragDropItem;
        if (item != null)
        {
            UISprite sprite = w.GetComponent<UISprite>();
            return "draggable " + w.name + " (" + path + ")" + (sprite != null ? ": " + sprite.spriteName : "");
        }
        UIToggle toggle = w as UIToggle;
        if (toggle != null) return "toggle " + w.name + " (" + path + "): " + (toggle.value ? "on" : "off");
        UIProgressBar bar = w as UIProgressBar;
        if (bar != null) return (bar is UIScrollBar ? "scrollbar " : "slider ") + w.name + " (" + path + "): " + bar.value.ToString("0.00", CultureInfo.InvariantCulture);
        return null;
    }

    static Component NearestContent(Transform t, Type content)
    {
        for (; t != null; t = t.parent)
        {
            Component[] found = t.gameObject.GetComponents(content);
            if (found.Length > 0) return found[0];
        }
        return null;
    }

    static Type contentType;

    static Type ContentType()
    {
        if (contentType != null) return contentType;
        contentType = GameType("UIMenu.IMenuContent");
        if (contentType == null)
        {
            try
            {
                foreach (Type t in Assembly.Load("Game").GetTypes())
                    if (t.Name == "IMenuContent" && typeof(MonoBehaviour).IsAssignableFrom(t)) contentType = t;
            }
            catch (Exception) { }
        }
        return contentType;
    }

    #endregion

    static string NextToken(ref string rest)
    {
        rest = rest.TrimStart();
        if (rest.Length == 0) return null;
        string token;
        if (rest[0] == '"')
        {
            int end = rest.IndexOf('"', 1);
            if (end < 0) end = rest.Length;
            token = rest.Substring(1, end - 1);
            rest = end + 1 < rest.Length ? rest.Substring(end + 1) : "";
        }
        else
        {
            int end = rest.IndexOf(' ');
            token = end < 0 ? rest : rest.Substring(0, end);
            rest = end < 0 ? "" : rest.Substring(end + 1);
        }
        rest = rest.Trim();
        return token;
    }

    static object Convert(string text, Type type)
    {
        CultureInfo inv = CultureInfo.InvariantCulture;
        try
        {
            if (type == typeof(string) || type == typeof(object)) return text;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Resolve(text);
                return go != null ? go.GetComponent(type) : null;
            }
            if (type == typeof(int)) return int.Parse(text, inv);
            if (type == typeof(long)) return long.Parse(text, inv);
            if (type == typeof(float)) return float.Parse(text, inv);
            if (type == typeof(double)) return double.Parse(text, inv);
            if (type == typeof(bool)) return bool.Parse(text);
            return System.Convert.ChangeType(text, type, inv);
        }
        catch (Exception)
        {
            return null;
        }
    }

    static Type GameType(string name)
    {
        Assembly game;
        try
        {
            game = Assembly.Load("Game");
        }
        catch (Exception)
        {
            return null;
        }
        return game.GetType(name);
    }

    // The shirt-number bake test screen (its player configuration is a child made from its field).
    public static bool CreateTestnumbake()
    {
        Type testnumbake = GameType("testnumbake");
        if (testnumbake == null)
        {
            Console.WriteLine("[host] testnumbake is not in the Game assembly (not compiled yet)");
            return false;
        }
        new GameObject("testnumbake").AddComponent(testnumbake);
        return true;
    }

    // The developer test screen: mptest2 with two mptest users (children made from its fields).
    public static bool CreateMptest()
    {
        Type mptest = GameType("mptest"), mptest2 = GameType("mptest2");
        if (mptest == null || mptest2 == null)
        {
            Console.WriteLine("[host] mptest/mptest2 are not in the Game assembly (not compiled yet)");
            return false;
        }
        string user = Environment.GetEnvironmentVariable("STANDIN_OAUTH_USER") ?? "prova1";
        string password = Environment.GetEnvironmentVariable("STANDIN_OAUTH_PASSWORD") ?? "prova1-token";
        // What the scene's inspector holds for the test users.
        EngineLoop.Inspector = c =>
        {
            if (c.GetType() != mptest) return;
            SetField(c, "oauthServerUrl", "https://server-test.game-server.example/oauth2/token");
            SetField(c, "oauthClientID", "demoapp");
            SetField(c, "oauthUsername", user);
            SetField(c, "oauthPassword", password);
        };
        new GameObject("mptest2").AddComponent(mptest2);
        return true;
    }

    static void SetField(object target, string name, object value)
    {
        FieldInfo f = target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (f != null) f.SetValue(target, value);
        else Console.WriteLine("[host] " + target.GetType().Name + " has no field " + name);
    }

    public static bool CreateBoot()
    {
        Type boot = GameType("Boot");
        if (boot == null || !typeof(MonoBehaviour).IsAssignableFrom(boot))
        {
            Console.WriteLine("[host] the game's boot MonoBehaviour 'Boot' is not in the Game assembly yet; try: host mptest");
            return false;
        }
        // What the scene's prefabs hold: a prefab field's object gets the prefab's component and
        // stands apart from the screen, as an asset would; asset fields get their asset, textures
        // their material, buttons their click and a few components the object they share.
        EngineLoop.Inspector = component =>
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                string asset;
                if (Assets.TryGetValue(field.FieldType.Name, out asset) && field.GetValue(component) == null)
                    field.SetValue(component, Resources.Load(asset, field.FieldType));
                string material;
                if (Materials.TryGetValue(component.GetType().Name + "." + field.Name, out material))
                    ((UITexture)field.GetValue(component)).material = new Material(Shader.Find(material)) { name = material };
                string sibling, method;
                if (SameObject.TryGetValue(component.GetType().Name + "." + field.Name, out sibling))
                {
                    GameObject made = ((Component)field.GetValue(component)).gameObject;
                    Component on = (Component)component.GetType().GetField(sibling, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(component);
                    field.SetValue(component, on.gameObject.AddComponent(field.FieldType));
                    UnityEngine.Object.DestroyImmediate(made);
                }
                if (Buttons.TryGetValue(component.GetType().Name + "." + field.Name, out method))
                    ((UIButton)field.GetValue(component)).onClick.Add(new EventDelegate((MonoBehaviour)component, method));
                if (Changes.TryGetValue(component.GetType().Name + "." + field.Name, out method))
                {
                    object control = field.GetValue(component);
                    List<EventDelegate> onChange = control is UIToggle ? ((UIToggle)control).onChange : ((UIProgressBar)control).onChange;
                    onChange.Add(new EventDelegate((MonoBehaviour)component, method));
                }
                string extra;
                if (Extras.TryGetValue(component.GetType().Name + "." + field.Name, out extra))
                {
                    object held = field.GetValue(component);
                    (held as GameObject ?? ((Component)held).gameObject).AddComponent(boot.Assembly.GetType(extra) ?? typeof(UIWidget).Assembly.GetType(extra));
                }
                Keyframe[] curve;
                if (Curves.TryGetValue(component.GetType().Name + "." + field.Name, out curve))
                    field.SetValue(component, new AnimationCurve(curve));
                int count;
                if (Arrays.TryGetValue(component.GetType().Name + "." + field.Name, out count))
                {
                    Array items = Array.CreateInstance(field.FieldType.GetElementType(), count);
                    for (int i = 0; i < count; i++)
                    {
                        GameObject item = new GameObject(field.Name + i);
                        item.transform.SetParent(component.transform, false);
                        items.SetValue(item.AddComponent(field.FieldType.GetElementType()), i);
                    }
                    field.SetValue(component, items);
                }
                string prefab;
                if (!Prefabs.TryGetValue(component.GetType().Name + "." + field.Name, out prefab)) continue;
                GameObject template = (GameObject)field.GetValue(component);
                template.transform.SetParent(null, false);
                foreach (string name in prefab.Split(','))
                    template.AddComponent(boot.Assembly.GetType(name) ?? typeof(UIWidget).Assembly.GetType(name));
            }
            string own;
            if (Extras.TryGetValue(component.GetType().Name, out own))
                component.gameObject.AddComponent(typeof(UIWidget).Assembly.GetType(own));
            SceneValues(component);
        };
        new GameObject("Boot").AddComponent(boot);
        return true;
    }

    // What the scene's inspector holds for a component of a class with a Resources "Scene/<Class>"
    // file: the file maps object names to the component's field values (JSON, see JsonUtility).
    // The scene's further objects of a class the boot makes one of (named after the class) are the
    // file's other names: the boot's object takes the first name and the others are made beside it.
    static void SceneValues(Component component)
    {
        TextAsset scene = Resources.Load<TextAsset>("Scene/" + component.GetType().Name);
        if (scene == null) return;
        using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(scene.text))
        {
            List<System.Text.Json.JsonProperty> objects = new List<System.Text.Json.JsonProperty>(doc.RootElement.EnumerateObject());
            bool bootMade = component.name == component.GetType().Name && !objects.Exists(o => o.Name == component.name);
            if (bootMade && objects.Count > 0) component.gameObject.name = objects[0].Name;
            foreach (System.Text.Json.JsonProperty o in objects)
            {
                if (o.Name == component.name) JsonUtility.FromJsonOverwrite(o.Value.GetRawText(), component);
                else if (bootMade)
                {
                    GameObject other = new GameObject(o.Name);
                    other.transform.SetParent(component.transform.parent, false);
                    other.AddComponent(component.GetType());
                }
            }
        }
    }

    // The prefabs the scene's fields hold: "Class.field" -> the classes of the prefab's components
    // (comma-separated, added in that order).
    static readonly System.Collections.Generic.Dictionary<string, string> Prefabs = new System.Collections.Generic.Dictionary<string, string>
    {
        { "MultiplayerMatchList.matchDescriptionPrefab", "FriendMatchDescriptionController" },
        { "MultiplayerLeaderboardMC.leaderboardPlayerInfo", "LeaderboardPlayerInfo" },
        { "UIGameModes.elemPrefab", "Multiplayer.UIGameModeElem" },
        { "FacebookFriendsChallengeController.m_challengeFriendContainerPrefab", "FriendContainerController" },
        { "FacebookFriendsChallengeController.m_inviteFriendsPrefab", "FacebookInviteFriendsButtonController" },
        { "UIGridFiller.elemPrefab", "UIAchievement" },
        { "TicketQuestMenuContent.questItemGO", "QuestItemUI" },
        { "UIInventoryManager.m_itemCellPrefab", "UIDragScrollView,UIDragDropContainer" },
        { "UIInventoryManager.m_itemPrefab", "UISprite,UIDragScrollView,UIInventoryItem,UIInventoryItemDrop" },
    };

    // Toggles and sliders wired to their component's method: "Class.field" -> the onChange method.
    static readonly System.Collections.Generic.Dictionary<string, string> Changes = new System.Collections.Generic.Dictionary<string, string>
    {
        { "OptionsMenuContent.MainVolume", "OnMainVolumeChanged" },
        { "OptionsMenuContent.MusicVolume", "OnMusicVolumeChanged" },
        { "OptionsMenuContent.GameFXVolume", "OnGameFXVolumeChanged" },
        { "OptionsMenuContent.StadiumVolume", "OnStadiumVolumeChanged" },
        { "OptionsMenuContent.MainCheckbox", "OnMainMuteChanged" },
        { "OptionsMenuContent.MusicCheckbox", "OnMusicMuteChanged" },
        { "OptionsMenuContent.GameFXCheckbox", "OnGameFXMuteChanged" },
        { "OptionsMenuContent.StadiumCheckbox", "OnStadiumMuteChanged" },
        { "OptionsMenuContent.VibrationCheckbox", "OnVibrationEnableStateChanged" },
    };

    // Further components a field's object holds: "Class.field" -> the component's class ("Class":
    // the NGUI component the object of that class holds itself).
    static readonly System.Collections.Generic.Dictionary<string, string> Extras = new System.Collections.Generic.Dictionary<string, string>
    {
        { "WindUIContent", "UISprite" },
        { "WindUIContent.windArrow", "UITexture" },
        { "TrainingInfoMenuContent.currentPoint", "TweenPosition" },
        { "UIInventoryManager.m_equippedGrid", "UIInventoryGridType" },
        { "UIInventoryManager.m_inventoryGrid", "UIInventoryGridType" },
    };

    // The assets the scene's fields hold, by the field's type: type name -> Resources path of the
    // asset (a ScriptableObject made from its JSON text).
    static readonly System.Collections.Generic.Dictionary<string, string> Assets = new System.Collections.Generic.Dictionary<string, string>
    {
        { "MultiplayerGameModeConfigurator", "Multiplayer/MultiplayerGameModeConfigurator" },
        { "InventoryClosetItemSettings", "Inventory/InventoryClosetItemSettings" },
    };

    // The arrays of widgets the scene's fields hold: "Class.field" -> how many (each on its own
    // child object, named after the field and its index).
    static readonly System.Collections.Generic.Dictionary<string, int> Arrays = new System.Collections.Generic.Dictionary<string, int>
    {
        { "TrainingInfoMenuContent.bounceSprite", 3 },
        { "TrainingInfoMenuContent.kickSprite", 3 },
    };

    // The curves the scene's fields hold: "Class.field" -> the keys.
    static readonly System.Collections.Generic.Dictionary<string, Keyframe[]> Curves = new System.Collections.Generic.Dictionary<string, Keyframe[]>
    {
        { "GaugeSystem.speedCurve", new Keyframe[] { new Keyframe(0f, 3f), new Keyframe(1f, 3f) } },
    };

    // Prefab components that sit on another field's object: "Class.field" -> that other field.
    static readonly System.Collections.Generic.Dictionary<string, string> SameObject = new System.Collections.Generic.Dictionary<string, string>
    {
        { "FriendContainerController.m_challengeButtonCollider", "m_challengeButton" },
    };

    // Prefab buttons wired to their component's method: "Class.field" (a UIButton) -> the method.
    static readonly System.Collections.Generic.Dictionary<string, string> Buttons = new System.Collections.Generic.Dictionary<string, string>
    {
        { "FriendContainerController.m_challengeButton", "OnButtonPressed" },
    };

    // The materials the prefabs' textures hold: "Class.field" (a UITexture) -> the shader's name.
    static readonly System.Collections.Generic.Dictionary<string, string> Materials = new System.Collections.Generic.Dictionary<string, string>
    {
        { "UIGameModeElem.backgroundTexture", "Unlit/Transparent Colored" },
    };

    // The game-server stand-in (stubs/GameServer) on a free loopback port.
    static GameServer.StandInServer StartServer(out string baseUrl)
    {
        GameServer.StandInServer server = GameServer.StandInServer.Start();
        baseUrl = server.BaseUrl;
        return server;
    }

    static void StopServer(GameServer.StandInServer server)
    {
        if (server != null) server.Stop();
    }
}
