// The example host: it plays Unity's part for the game's scripts on the stand-in engine (stubs/).
// It builds the five scenes that the scripts expect, starts in Loading and passes the player's typed
// commands to them, one a line, until input ends.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class ExampleHost
{
    /// <summary>
    /// Each simulated frame advances 0.02 s before Engine multiplies it by Time.timeScale, so "wait
    /// 1" runs 50 frames.
    /// </summary>
    const float Step = 0.02f;

    // The zones along the road ahead of each level's spawn point (level n's at x = 100 (n - 1)), 15 m apart; the last one holds CheckStraightTrigger.
    static readonly string[] Zones = { "SixtyLimit", "EightyLimit", "StopPole", "LeftLane", "RightLane", "RightTurn",
        "SpeedChecker", "SlowPole", "Uturn", "NoUturn", "DestroyNoUturn", "NoParking", "Parking", "DoNotEnter", "StraightOnly", "CheckStraight" };

    /// <summary>
    /// These GamePlayUi fields get elements that start inactive, so Find and show skip them until
    /// something activates them; fields ending in Minus start inactive as well.
    /// </summary>
    static readonly string[] Hidden = { "BeltnOn", "EngineOn", "LeftIndOn", "RightIndOn", "PausePanel", "LevelCompletePanel",
        "LevelFailedPanel", "LoadingImage", "ObjectiveImage" };

    /// <summary>
    /// Input is read until it ends. Any exception a command throws, such as one from a missing word
    /// or a bad number, is printed as an error line and the loop goes on. The scene is left as far
    /// as the command got.
    /// </summary>
    public static void Main()
    {
        Start();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.WriteLine(Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    /// <summary>
    /// Builders must be registered before the first Load, because Load looks the name up in
    /// Engine.Scenes. The Loading scene is built at once, before any frame runs.
    /// </summary>
    public static void Start()
    {
        Engine.Scenes["Loading"] = Loading;
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["LevelSelection"] = LevelSelection;
        Engine.Scenes["CarSelection"] = CarSelection;
        Engine.Scenes["GamePlay"] = GamePlay;
        Engine.Load("Loading");
    }

    public static string Do(string line)
    {
        // Empty entries are dropped, so doubled spaces are harmless. A blank line leaves words
        // empty, FirstOrDefault gives null, and the help text comes back.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The invariant culture reads "0.5" the same on every locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            case "click":
                // GameObject.Find sees only active objects, so a button under a hidden parent
                // reports "no button".
                Button button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) return "no button " + words[1];
                // A locked press runs no listener and no frame.
                if (!button.Press()) return words[1] + " is locked";
                // This frame lets Update, due Invoke calls and a LoadScene the press asked for
                // take effect. A LoadScene load happens at the end of this frame and destroys the
                // button. A LoadSceneAsync load instead goes 0.3, 0.6, 0.9 and loads on the fourth
                // frame, so its scene appears only after a wait.
                Engine.Frame(Step);
                // A press that changed scenes also runs the new scene's first frame, as a player sees it before the next press.
                if (!button) Engine.Frame(Step);
                return "clicked " + words[1];
            case "wait":
                // Runs round(seconds / 0.02) frames: wait 1.5 runs 75 and wait 0.005 runs none.
                // While Time.timeScale is 0 these frames add no game time.
                for (int i = 0; i < Math.Round(Number(1) / Step); i++) Engine.Frame(Step);
                return "waited " + words[1] + " s";
            case "drive":
                return Drive(Number(1), Number(2));
            case "send":
                // Find gives null when no active object has that name, and the resulting exception
                // is printed by Main. SendMessage reaches every script on the object that has the
                // method.
                GameObject.Find(words[1]).SendMessage(words[2]);
                return "sent " + words[2] + " to " + words[1];
            case "show":
                // The scene name comes first, then one line per active Text, Image or Button in
                // creation order. Other behaviours describe as null and are dropped.
                return string.Join("\n", new[] { Engine.sceneName }.Concat(UnityEngine.Object.FindObjectsOfType<Behaviour>().Select(Describe).Where(s => s != null)));
            case "where":
                // The rest of the line is rejoined, so names with spaces such as "Main Camera"
                // work.
                string name = string.Join(" ", words.Skip(1));
                Transform t = GameObject.Find(name).transform;
                return name + " at " + t.position + ", angles " + t.eulerAngles;
            default:
                return "commands: click NAME, wait SECONDS, drive KMH METRES, send OBJECT METHOD, show, where NAME";
        }
    }

    // The player's pedal and the car asset's physics: the speed stays until the next drive.
    static string Drive(float kmh, float metres)
    {
        // Only an active object counts, so this is the car the game switched on; with none active
        // the next line throws.
        GameObject car = GameObject.FindWithTag("Player");
        var controller = car.GetComponent<RCC_CarControllerV3>();
        controller.speed = kmh;
        // Zero or a negative speed releases the gas.
        controller.gasInput = kmh > 0 ? 1 : 0;
        // The run is cut into steps of at most 0.5 m: 15 m gives 30 steps and 1.2 m gives 3 steps
        // of 0.4 m. A car box and a zone box overlap while their centres are under 4 m apart along
        // z, so such steps cannot skip a zone. Negative metres move backward, and zero runs no
        // frame.
        int steps = (int)Math.Ceiling(Math.Abs(metres) / 0.5f);
        for (int i = 0; i < steps; i++)
        {
            // The car moves along its own heading. The time taken is steps × 0.02 s whatever kmh
            // says; kmh reaches the scripts only through speed and gasInput.
            car.transform.position += car.transform.rotation * Vector3.forward * (metres / steps);
            Engine.Frame(Step);
        }
        return "drove " + metres + " m at " + kmh + " km/h";
    }

    /// <summary>
    /// Fill prints with up to two decimals. A missing sprite prints nothing after "sprite".
    /// </summary>
    static string Describe(Behaviour ui) => ui switch
    {
        Text text => ui.gameObject.name + " Text \"" + text.text + "\"",
        Image image => ui.gameObject.name + " Image fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) + " sprite " + image.sprite?.name,
        Button button => ui.gameObject.name + " Button " + (button.interactable ? "interactable" : "locked"),
        _ => null
    };

    /// <summary>
    /// The parent is set before SetActive, so the active state and the Awake calls follow the
    /// parent's state.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is added after the active state is set, so a script on an inactive object gets
    /// no Awake until it is shown.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static Button Btn(string name, Action press, GameObject parent = null)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(press);
        return button;
    }

    static void Sound()
    {
        GameObject sound = Obj("SoundManager");
        // The left side is evaluated first, so the SoundManager's Awake has run before its
        // AudioSource is assigned.
        sound.AddComponent<SoundManager>().ButtonSound = sound.AddComponent<AudioSource>();
    }

    static void Loading()
    {
        Sound();
        // The script's Awake runs inside AddComponent, before the fields below are set; Start on
        // the first frame sees them.
        var bar = Obj("LoadingBar").AddComponent<LoadingBarScript>();
        bar.LoadingSceneName = "MainMenu";
        bar.loadingText = Add<Text>("LoadingText");
        bar.InnerBar = Add<Image>("InnerBar");
        // Image fill starts at 1 otherwise.
        bar.InnerBar.fillAmount = 0;
    }

    static void MainMenu()
    {
        Sound();
        var menu = Obj("MainMenu").AddComponent<MainMenu_UiManager>();
        Btn("Play", menu.PlayPressed);
        Btn("RateUs", menu.RateUs);
        Btn("MoreGames", menu.MoreGames);
        Btn("Restore", menu.RestorePurchase);
        Btn("NoAds", menu.No_Ads);
    }

    static void LevelSelection()
    {
        Sound();
        var levels = Obj("LevelSelection").AddComponent<LevelSelectionManager>();
        GameObject panel = Obj("LevelPanel");
        for (int n = 1; n <= 11; n++)
        {
            // The copy gives each lambda its own number; the for variable is shared across
            // iterations, and every button would otherwise select level 12.
            int level = n;
            Btn("Level_" + n, () => levels.LevelSelect(level), panel).interactable = false;
        }
        Btn("Right", levels.RightPressed);
        Btn("Left", levels.LeftPressed);
        Btn("Home", levels.GoTOHome);
        levels.LoadingImage = Add<Image>("LoadingImage", null, false);
    }

    static void CarSelection()
    {
        Sound();
        var showroom = Obj("Showroom");
        // The showroom sits at z = 50. CameraPosition3, for example, ends at world (20, 2, 44),
        // pitched 10° and turned 40°.
        showroom.transform.position = new Vector3(0, 0, 50);
        Obj("Main Camera", showroom);
        var shop = Obj("CarSelection").AddComponent<CarSelection>();
        shop.cameraPositions = new GameObject[5];
        shop.Price = new Sprite[5];
        for (int i = 0; i < 5; i++)
        {
            shop.cameraPositions[i] = Obj("CameraPosition" + (i + 1), showroom);
            shop.cameraPositions[i].transform.localPosition = new Vector3(i * 10, 2, -6);
            shop.cameraPositions[i].transform.localEulerAngles = new Vector3(10, 20 * i, 0);
            shop.Price[i] = new Sprite { name = "Price" + (i + 1) };
        }
        shop.CoinsText = Add<Text>("CoinsText");
        shop.LoadingImage = Add<Image>("LoadingImage", null, false);
        shop.PriceImage = Add<Image>("PriceImage");
        Btn("Next", shop.ButtonPressed);
        Btn("Prev", shop.prevButtonPressed);
        Btn("Select", shop.SelectPressed).interactable = false;
        Btn("Home", shop.GoTOHome);
    }

    static void GamePlay()
    {
        Sound();
        var ui = Obj("GamePlayUi").AddComponent<GamePlayUi>();
        // Every Text, Image and Button field gets an element of its name; the fine signs can hide themselves.
        foreach (FieldInfo field in typeof(GamePlayUi).GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Behaviour))))
        {
            GameObject element = Obj(field.Name);
            field.SetValue(ui, element.AddComponent(field.FieldType));
            if (field.Name.EndsWith("Minus")) element.AddComponent<DestroyAnimation>();
            element.SetActive(!field.Name.EndsWith("Minus") && !Hidden.Contains(field.Name));
        }
        // These reparentings make hiding the image or the panel hide the text too; the parent
        // setter keeps world positions.
        ui.ObjectiveText.transform.parent = ui.ObjectiveImage.transform;
        ui.LevelFailText.transform.parent = ui.LevelFailedPanel.transform;
        // The on and off buttons of each pair call the same toggle.
        ui.BeltnOn.onClick.AddListener(ui.SeatBeltPressed);
        ui.BeltOff.onClick.AddListener(ui.SeatBeltPressed);
        ui.LeftIndOn.onClick.AddListener(ui.LeftIndicatorsPressed);
        ui.LeftIndOff.onClick.AddListener(ui.LeftIndicatorsPressed);
        ui.RightIndOn.onClick.AddListener(ui.RightIndicatorsPressed);
        ui.RightIndOff.onClick.AddListener(ui.RightIndicatorsPressed);
        foreach (Button engine in new[] { ui.EngineOn, ui.EngineOff })
        {
            // Listeners run in the order they were added, so the engine flips before the sound
            // plays.
            engine.onClick.AddListener(engine.gameObject.AddComponent<RCC_UIDashboardButton>().OnClicked);
            engine.onClick.AddListener(() => SoundManager.instance.OnButtonPressedSound());
        }
        // OK lives under the objective image and Resume under the pause panel, so each can be
        // found and clicked only while that parent is shown.
        Btn("OK", ui.OkPressed, ui.ObjectiveImage.gameObject);
        Btn("Pause", ui.PausePressed);
        Btn("Resume", ui.ResumePressed, ui.PausePanel.gameObject);
        Btn("Restart", ui.RestartPressed);
        Btn("Home", ui.HomePressed);
        Btn("Next", ui.NextPressed);
        ui.TImerText.gameObject.AddComponent<TimerManager>();
        ui.Levels = new GameObject[11];
        ui.PlayerSpawnPoint = new GameObject[11];
        ui.ObjectiveString = new string[11];
        // Level l + 1 sits at x = 100 l with its spawn point at its origin. The k-th zone sits 15
        // (k + 1) m ahead, from SixtyLimit at 15 m to CheckStraight at 240 m, in a 10 × 4 × 4 box.
        // The zones share names across levels, but only the active level's are found.
        for (int l = 0; l < 11; l++)
        {
            ui.Levels[l] = Obj("Level" + (l + 1), null, false);
            ui.Levels[l].transform.localPosition = new Vector3(100 * l, 0, 0);
            ui.PlayerSpawnPoint[l] = Obj("SpawnPoint", ui.Levels[l]);
            ui.ObjectiveString[l] = "Level " + (l + 1) + ": obey every sign.";
            for (int k = 0; k < Zones.Length; k++)
            {
                GameObject zone = Obj(Zones[k], ui.Levels[l]);
                zone.tag = Zones[k];
                zone.transform.localPosition = new Vector3(0, 0, 15 * (k + 1));
                zone.AddComponent<BoxCollider>().size = new Vector3(10, 4, 4);
                if (k < Zones.Length - 1) zone.AddComponent<OnTrigger>();
                else zone.AddComponent<CheckStraightTrigger>();
            }
        }
        // All five cars carry the Player tag and start inactive, so FindWithTag returns whichever
        // one the game activates.
        ui.Players = new GameObject[5];
        for (int c = 0; c < 5; c++)
        {
            ui.Players[c] = Obj("Car" + (c + 1), null, false);
            ui.Players[c].tag = "Player";
            ui.Players[c].AddComponent<RCC_CarControllerV3>();
            ui.Players[c].AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        }
        Obj("RCCCamera").AddComponent<RCC_Camera>();
    }
}
