// Plays the host's part that Unity plays in the real game, and no more: lays out each scene's
// objects as the scene files would (art is left out), steps frames of 0.02 s and turns typed
// lines into a player's taps. The first argument, if given, names the platform.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Each frame advances Time by this amount times Time.timeScale, and "wait" turns seconds into
    /// a count of such frames, so "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    const float FrameTime = 0.02f;
    /// <summary>
    /// Set by Application.quitting; Main checks it before reading each line, so nothing after the
    /// line that quit is read.
    /// </summary>
    static bool quit;

    static Program()
    {
        // Layout runs inside SceneManager.LoadPending at the start of the frame after a load. The
        // scene's objects are then made and wired before the OnEnable pass over active objects and
        // before any Start runs.
        SceneManager.sceneLoaded += (scene, mode) => Layout(scene.name);
        Application.quitting += () => quit = true;
    }

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            // Enum.Parse throws on a name that RuntimePlatform lacks. This call is outside Run's
            // try, so an unknown platform ends the program.
            Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        }
        // LoadScene only records the name; the frame stepped by Open lays the scene out.
        Open("Loading");
        string line;
        // Stops at the end of input, when ReadLine gives null, or once the game has quit.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    // Loads a scene and runs its first frame
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        // Frame loads the pending scene first, so this one frame both lays it out and runs the new
        // scripts' Start and one Update.
        PlayerLoop.Frame(FrameTime);
    }

    public static GameObject Named(string name)
    {
        // Searches every object of the scene, inactive ones too, unlike GameObject.Find. Gives the
        // first with that exact name, or null.
        return SceneManager.GetActiveScene().GetRootGameObjects().FirstOrDefault(o => o.name == name);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless, and a blank line does
        // nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A failing line, such as a missing word (IndexOutOfRangeException), a bad number or an
        // unknown object, prints "error: ..." and the loop reads on.
        try
        {
            if (words.Length == 0)
            {
                return;
            }
            switch (words[0])
            {
                case "wait":
                    // A wait shorter than half a frame rounds to no frames at all; "wait 0.005"
                    // gives Math.Round(0.25) = 0.
                    Frames(float.Parse(words[1], CultureInfo.InvariantCulture), null);
                    break;
                case "key":
                    // Press only queues the key: it reads as down during the next frame stepped,
                    // by a later wait or stay.
                    Input.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "stay":
                    // The physics' part: the trigger hears OTHER's collider each frame
                    Collider other = Find(words[2]).GetComponent<Collider>();
                    GameObject trigger = Find(words[1]);
                    // Form: stay TRIGGER OTHER SECONDS. After each frame's Update and coroutines,
                    // every script on TRIGGER gets OnTriggerStay. If OTHER has no Collider,
                    // GetComponent gives null and null is sent.
                    Frames(float.Parse(words[3], CultureInfo.InvariantCulture), () => trigger.SendMessage("OnTriggerStay", other));
                    break;
                case "leave":
                    // Sent once, with no frame stepped.
                    Find(words[1]).SendMessage("OnTriggerExit", Find(words[2]).GetComponent<Collider>());
                    break;
                case "show":
                    Show(Find(words[1]));
                    break;
                case "prefs":
                    // PlayerPrefs keeps a SortedDictionary, so the keys print in ordinal order.
                    foreach (KeyValuePair<string, int> saved in PlayerPrefs.Saved)
                    {
                        Console.WriteLine(saved.Key + " = " + saved.Value);
                    }
                    break;
                default:
                    // Form: OBJECT MEMBER ARGUMENTS... A line of one word fails on words[1] and
                    // prints an error.
                    Tap(Find(words[0]), words[1], words.Skip(2).ToArray());
                    break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a script's exception in TargetInvocationException; unwrapping
            // prints the script's own message.
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
    }

    static void Frames(float seconds, Action physics)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++)
        {
            PlayerLoop.Frame(FrameTime);
            physics?.Invoke();
        }
    }

    static GameObject Find(string name)
    {
        // Throws so the line fails with the object's name rather than a null reference further on.
        return Named(name) ?? throw new ArgumentException("no object " + name);
    }

    static object Parse(string value, Type type)
    {
        // Invariant culture makes "0.5" read the same on any machine. A bool takes "true" or
        // "false" in any case.
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // A member with a value is set as a widget sets it; otherwise the line taps a wired method
    static void Tap(GameObject go, string name, string[] arguments)
    {
        Component[] components = go.GetComponents<Component>();
        // Components are searched in the order they were added, the Transform always first. The
        // first that has a public field of that name, declared or inherited, is taken.
        FieldInfo field = components.Select(c => c.GetType().GetField(name)).FirstOrDefault(f => f != null);
        // A field is set only when exactly one value follows. Otherwise the line falls through to
        // the methods, so "Slider value 0.5" sets the field and a zero-argument name calls a
        // method.
        if (field != null && arguments.Length == 1)
        {
            field.SetValue(components.First(field.DeclaringType.IsInstanceOfType), Parse(arguments[0], field.FieldType));
            return;
        }
        // The GameObject itself comes after its components, so "PausePanel SetActive True" reaches
        // GameObject.SetActive. Only public methods are searched, and an overload is chosen by its
        // count of parameters alone.
        foreach (object target in components.Append<object>(go))
        {
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length);
            if (method != null)
            {
                method.Invoke(target, method.GetParameters().Select((p, i) => Parse(arguments[i], p.ParameterType)).ToArray());
                return;
            }
        }
        throw new ArgumentException("no method or member " + name + " on " + go.name);
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeSelf ? " (active)" : " (inactive)"));
        foreach (Component component in go.GetComponents<Component>())
        {
            // GetFields gives public static fields too, such as gameManager.gameOver, and these
            // are shown on every object holding that script. The name from UnityEngine.Object is
            // left out, and so are references to other objects; a Material prints as its color.
            IEnumerable<string> state = component.GetType().GetFields()
                .Where(f => f.DeclaringType != typeof(UnityEngine.Object) && (f.FieldType.IsValueType || f.FieldType == typeof(string) || f.FieldType == typeof(Material)))
                .Select(f => f.Name + ": " + (f.GetValue(component) is Material m ? m.color : f.GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + " " + string.Join(", ", state));
        }
    }

    static void Layout(string scene)
    {
        Console.WriteLine("scene: " + scene);
        // Any other scene name gets no objects, only the wiring pass.
        switch (scene)
        {
            case "Loading":
                Make<LoadingScene>("LoadingScene");
                break;
            case "MainMenu":
                MainMenu();
                break;
            case "GamePlay":
                GamePlay();
                break;
        }
        // Runs after the layout so that each field refers to an object of this scene.
        Wire();
    }

    static void MainMenu()
    {
        Make<menuController>("MenuManager");
        new GameObject("MainPanel");
        Make<LevelManager>("LevelsPanel").gameObject.AddComponent<AudioSource>();
        foreach (string vehicle in new[] { "Auto", "Jeep", "Bus" })
        {
            for (int i = 0; i < 3; i++)
            {
                // Makes AutoLevels0 to BusLevels2. By Wire's rule these fill any empty array field
                // named AutoLevels, JeepLevels or BusLevels with three Buttons each.
                Make<Button>(vehicle + "Levels" + i);
            }
        }
        Make<bl_SceneLoader>("Loading");
        Store<StoreManager>("JeepStore");
        Store<StoreManagerBus>("BusStore");
        Store<StoreManagerRikshaw>("RikshawStore");
        // Hidden inside the load itself, so these objects get no OnEnable until something
        // activates them.
        Hide("LevelsPanel", "Loading");
    }

    // A store with three made-up items, its buttons, dialogs, texts, stat images, camera and click
    static void Store<T>(string name) where T : MonoBehaviour, new()
    {
        // dynamic lets the fields of T be set without knowing T at compile time. T must declare a
        // public array field ModelSpecs whose element type has the fields set below.
        dynamic store = Make<T>(name);
        Type spec = typeof(T).GetField("ModelSpecs").FieldType.GetElementType();
        Array specs = Array.CreateInstance(spec, 3);
        for (int i = 0; i < 3; i++)
        {
            dynamic item = Activator.CreateInstance(spec);
            // For items 0, 1 and 2: Price is 0, 500 and 2000; EngineRPM 40, 60 and 80; Speed 50,
            // 70 and 90; Stability 80, 70 and 60.
            item.Price = 500 * i * i;
            item.EngineRPM = 40 + 20 * i;
            item.Speed = 50 + 20 * i;
            item.Stability = 80 - 10 * i;
            item.Brakes = 60;
            item.itemPos = new Vector3(10 * i, 0, 0);
            specs.SetValue(item, i);
        }
        store.ModelSpecs = (dynamic)specs;
        store.Items = 3;
        foreach (string part in new[] { "videoButton", "buyButton", "selectButton", "selectedButton", "NECMessage", "ConfirmBuy", "nextButton", "previousButton" })
        {
            // The store's name prefixes each part, so Wire gives each of the three stores its own
            // buyButton and so on.
            new GameObject(name + "." + part);
        }
        Make<Text>(name + ".PriceText");
        Make<Text>(name + ".totalCashText");
        for (int i = 0; i < 3; i++)
        {
            Make<Image>(name + ".specsSlider" + i);
        }
        Make<Camera>(name + ".StoreCamera");
        Make<AudioSource>(name + ".BtnClickSound");
        Make<Button>(name + ".Play");
        Hide(name, name + ".NECMessage", name + ".ConfirmBuy");
    }

    static void GamePlay()
    {
        Make<gameManager>("GameManager");
        for (int i = 0; i < 3; i++)
        {
            new GameObject("Levels" + i);
        }
        Make<UIController>("UIController").gameObject.AddComponent<AudioSource>();
        foreach (string panel in new[] { "PausePanel", "LevelFailed", "LevelComplete", "ExitPanel", "GamePlayUI", "CrashPanel", "DamagePanel", "SettingPanel" })
        {
            new GameObject(panel);
        }
        Make<bl_SceneLoader>("Loading");
        Make<Parking>("ParkingSpot");
        Make<Text>("ParkingText");
        Make<Text>("CountDownText");
        new GameObject("Slider");
        Make<Slider>("ParkingTimeSlider");
        Make<CarController>("CarControls").gameObject.AddComponent<AudioSource>();
        Make<Toggle>("btnTilt");
        Make<Toggle>("btncntrl");
        // Tags are set so that FindWithTag and tag checks find the car and the player.
        Make<RCCCarControllerV2>("Car").gameObject.tag = "Traffic";
        Make<Collider>("Player").gameObject.tag = "Player";
        Flasher(Make<Light>("FlashLight").gameObject);
        Flasher(Make<SpriteRenderer>("FlashSprite").gameObject);
        Hide("LevelFailed", "LevelComplete", "ExitPanel", "CrashPanel", "Loading", "SettingPanel");
    }

    static void Flasher(GameObject go)
    {
        flasher flash = go.AddComponent<flasher>();
        flash.speed = 1f;
        flash.color1 = Color.red;
        flash.color2 = Color.yellow;
    }

    static T Make<T>(string name) where T : Component, new()
    {
        // The GameObject constructor adds a Transform first, so this component is always the
        // second.
        return new GameObject(name).AddComponent<T>();
    }

    static void Hide(params string[] names)
    {
        foreach (string name in names)
        {
            // Each name must exist; Named gives null otherwise and SetActive then throws.
            Named(name).SetActive(false);
        }
    }

    // Each empty field that a scene wires gets the object named after it, looked up first under its
    // owner's name ("JeepStore.buyButton"); an array gets name0, name1 and so on
    static void Wire()
    {
        foreach (GameObject owner in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            foreach (MonoBehaviour script in owner.GetComponents<MonoBehaviour>())
            {
                foreach (FieldInfo field in script.GetType().GetFields())
                {
                    Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                    // Skips fields already holding a value and fields that are neither GameObject
                    // nor Component, or arrays of these.
                    if (field.GetValue(script) != null || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
                    {
                        continue;
                    }
                    if (!field.FieldType.IsArray)
                    {
                        // Part may give null, which leaves the field empty.
                        field.SetValue(script, Part(owner, field.Name, type));
                        continue;
                    }
                    List<object> parts = new List<object>();
                    // Collects name0, name1 and so on up to the first that is missing or lacks the
                    // component. Levels0 to Levels2 give an array of 3, and a gap cuts the array
                    // short.
                    for (object part; (part = Part(owner, field.Name + parts.Count, type)) != null;)
                    {
                        parts.Add(part);
                    }
                    // SetValue needs an array of the field's own element type; CopyTo casts each
                    // object from the object[] into it.
                    Array array = Array.CreateInstance(type, parts.Count);
                    parts.ToArray().CopyTo(array, 0);
                    field.SetValue(script, array);
                }
            }
        }
    }

    static object Part(GameObject owner, string name, Type type)
    {
        // The owner's prefixed name wins. menuController's Loading field on MenuManager looks for
        // "MenuManager.Loading", finds none, and takes "Loading".
        GameObject go = Named(owner.name + "." + name) ?? Named(name);
        // A GameObject field gets the object itself; otherwise its first component of that type,
        // or null.
        return go == null || type == typeof(GameObject) ? go : go.GetComponent(type);
    }
}
