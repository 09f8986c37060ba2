// The two scenes, laid out in code as Unity's editor would have them: plain objects carrying the
// game's scripts, with the names, tags, colliders and animation clips those scripts look for. No art.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each method builds one level and is registered in Engine.levels; Engine.Load runs it with
/// loading set, so no Awake or OnEnable is sent until the whole scene is built and every field
/// below is wired.
/// </summary>
public static class Scenes
{
    public static void MainMenu()
    {
        // Program.Screen finds the object named Canvas and prints each of its active direct
        // children as a panel.
        var canvas = Make("Canvas");
        var main = Make("MainPanel", canvas);
        var menu = Make("MainMenu").AddComponent<MainMenuScript>();
        menu.MainPanel = main;
        menu.HighScoreText = Label("HighScore", main);
        // Off hands back its argument switched off, so these objects start hidden.
        menu.MusicON = Off(Make("MusicON", main));
        menu.MusicOFF = Off(Make("MusicOFF", main));
        menu.SoundON = Off(Make("SoundON", main));
        menu.SoundOFF = Off(Make("SoundOFF", main));
        menu.inst_btn = Off(Make("Instructions", main));
        menu.QuitPanel = Off(Make("QuitPanel", canvas));
        Label("Question", menu.QuitPanel, "Do you want to quit?");
        menu.InstructionPanel = Off(Make("InstructionPanel", canvas));
        Label("Help", menu.InstructionPanel, "Tilt to steer; Accl, Brake and Wheelie to ride; pick up dollars and pass cars close.");
        // Label gives back the Text, and its gameObject is what gets switched off.
        menu.LoadingText = Off(Label("Loading", canvas, "Loading...").gameObject);
        menu.Sound = Make("Sound");
        menu.Music = Make("Music");
        menu.Music.AddComponent<AudioSource>();
        menu.gameObject.AddComponent<StartAppBackPlugin>();
        Make("GAv3").AddComponent<GoogleAnalytics>();
    }

    public static void Scene1()
    {
        var canvas = Make("Canvas");
        var hud = Make("HUD", canvas);
        var controls = Make("GameControl", canvas);
        // buttonName equals the object's name, which is the name a hold command looks for.
        GameObject Button(string name)
        {
            var button = Make(name, canvas);
            button.AddComponent<EasyButton>().buttonName = name;
            return button;
        }
        var game = Make("GameControlObj").AddComponent<GameControlScript>();
        game.GameControl = controls;
        game.EasyTouchAccl = Button("Accl");
        game.EasyTouchBrake = Button("Brake");
        game.EasyTouchWheelie = Button("Wheelie");
        game.PausePanel = Off(Make("PausePanel", canvas));
        game.RUSurePanel = Off(Make("RUSurePanel", canvas));
        Label("Question", game.RUSurePanel, "Are you sure?");
        game.GameOverPanel = Off(Make("GameOverPanel", canvas));
        game.sound = Make("Sound");
        var startScreen = Make("StartScreen", canvas);
        Label("Title", startScreen, "Bike Rider");

        // The bike starts at the root of the scene at x 4, z -45, tagged Bike.
        var bike = Make("Bike", null, new Vector3(4, -3.09f, -45), "Bike");
        Box(bike, new Vector3(0.8f, 2, 2));
        // As a trigger, the horn box never touches the dollar or the vehicles' front triggers in
        // this engine; it meets only solid boxes.
        Box(Make("BikeHorn", bike, new Vector3(), "BikeHorn"), new Vector3(5, 2, 2), true);
        var clips = bike.AddComponent<Animation>();
        // Animation.CrossFade ignores a clip that was not added, so only these names can play.
        foreach (var clip in new[] { "RUN", "DriveLeft", "DriveRight", "WhelieUp", "WheelieStand", "WheelieDown", "Crash", "mount-bike", "start-engine" }) clips.AddClip(clip);
        bike.AddComponent<AudioSource>();
        game.BikeStartSound = bike;
        var translate = bike.AddComponent<Translate>();
        translate.SpeedText = Label("Speed", hud);
        translate.DistText = Label("Distance", hud);
        bike.AddComponent<Scores>().ScoreText = Label("Score", hud);
        bike.AddComponent<RightLeft>().bike = bike;
        // The brake light starts off; Screen reports it whenever it is active.
        bike.AddComponent<BrakeAcclScript>().BrakeLight = Off(Make("BrakeLight", bike));
        var crash = bike.AddComponent<collision>();
        crash.GameOverPanel = game.GameOverPanel;
        crash.GameControls = controls;
        crash.EasyTouchAccl = game.EasyTouchAccl;
        crash.EasyTouchBrake = game.EasyTouchBrake;
        crash.EasyTouchWheelie = game.EasyTouchWheelie;
        // Both anim fields get the bike's Transform, not its Animation.
        crash.anim = bike.transform;
        crash.abc = new AudioClip { name = "Crash" };
        // These labels sit on the game-over panel, apart from the HUD labels of the same names.
        crash.ScoreText = Label("Score", game.GameOverPanel);
        crash.DistanceText = Label("Distance", game.GameOverPanel);
        crash.CloseCalls = Label("CloseCalls", game.GameOverPanel);
        crash.DollarsText = Label("Dollars", game.GameOverPanel);
        crash.HScoreLabel = Label("HighScoreLabel", game.GameOverPanel, "High Score :");
        crash.HScoresText = Label("HighScore", game.GameOverPanel);
        var countDown = bike.AddComponent<CountDown>();
        countDown.countMax = 3;
        countDown.guiTextCountdown = Label("Countdown", hud);
        countDown.anim = bike.transform;
        var dollars = bike.AddComponent<DollarPickUp>();
        dollars.DollarText = Label("Dollars", hud);
        // The dollar is a switched-off template with a 1-unit trigger box, and it is one of the
        // objects handed to the pool below.
        dollars.Dollar = Off(Make("Dollar", null, new Vector3(), "Dollar"));
        Box(dollars.Dollar, new Vector3(1, 1, 1), true);
        dollars.IncText = Off(Make("IncDollar"));
        // The TextMesh color starts with alpha 0, so Screen shows no close call until a script
        // raises it.
        Make("IncCar", null, new Vector3(), "Inc").AddComponent<TextMesh>();

        var cameras = Make("Cameras").AddComponent<Camera1Script>();
        cameras.bike = bike;
        // Only the police camera starts on; the other two ride on the bike, 6 and 8 units behind
        // it.
        cameras.PolicecameraRef = Make("PoliceCamera", null, new Vector3(4, 0, -38));
        cameras.BikeCameraRef = Off(Make("BikeCamera", bike, new Vector3(0, 3, -6)));
        cameras.MaincameraRef = Off(Make("MainCamera", bike, new Vector3(0, 4, -8)));
        var screen = Make("StartScreenControl").AddComponent<SceenStartScript>();
        screen.StartScreen = startScreen;
        screen.bikeRef = bike;

        // The police car starts 20 units ahead of the bike on z and 3.37 to its right; its box is
        // not turned by the 120-degree rotation, since Overlaps measures sizes along the world
        // axes.
        var police = Make("PoliceCar", null, new Vector3(7.37f, -3.09f, -25), "Car");
        police.transform.localRotation = Quaternion.Euler(0, 120, 0);
        Box(police, new Vector3(1.8f, 2, 4));
        police.AddComponent<AudioSource>();
        var chase = police.AddComponent<PoliceCarTranslate>();
        chase.bike = bike;
        chase.T_bike = bike.transform;
        // A marker 1 unit behind the bike that moves with it.
        chase.LessSpeed = Make("LessSpeed", bike, new Vector3(0, 0, -1));
        chase.PoliceCarLight1 = Off(Make("Light1", police));
        chase.PoliceCarLight2 = Off(Make("Light2", police));
        chase.PoliceCarLight3 = Off(Make("Light3", police));
        game.policeCar = police;

        // The road carries the spawner and the audio source used as bikeSound.
        var road = Make("Road");
        road.AddComponent<AudioSource>();
        game.bikeSound = road;
        var traffic = road.AddComponent<TestClone>();
        traffic.MoverRef = bike;
        traffic.E1 = Platform("E1");
        traffic.E2 = Platform("E2");
        traffic.E4 = Platform("E4");
        var pullOut = traffic.E4.AddComponent<MoveBusScript>();
        // Each parked vehicle is a child of E4, tagged Bus, with a solid 8-long box, and starts
        // off; Box returns the collider, hence .gameObject.
        GameObject Parked(string name, float x) => Off(Box(Make(name, traffic.E4, new Vector3(x, -3.097f, 8), "Bus"), new Vector3(2, 3, 8)).gameObject);
        pullOut.Bus = Parked("Bus", 9.3f);
        pullOut.Truck = Parked("Truck", 9.3f);
        pullOut.Bus1 = Parked("Bus1", -1);
        pullOut.Truck1 = Parked("Truck1", -1);
        // The move points share their x with spawn points: 7.37 with SpwanPoint4 and 0.77 with
        // SpwanPoint1.
        pullOut.BusMovePoint = Make("BusMovePoint", traffic.E4, new Vector3(7.37f, -3.097f, 8));
        pullOut.BusMovePoint1 = Make("BusMovePoint1", traffic.E4, new Vector3(0.77f, -3.097f, 8));
        // The number is the body length; the truck is tagged Bus like the bus, so Screen lists
        // both together.
        traffic.car1 = Vehicle<TranslateCar>("car1", "Car", 4);
        traffic.car2 = Vehicle<TranslateCar1>("car2", "Car", 4);
        traffic.car3 = Vehicle<TranslateNewsVan>("car3", "Car", 5);
        traffic.car4 = Vehicle<TranslateJapCar>("car4", "Car", 4);
        traffic.Bus = Vehicle<TranslateBus>("Bus", "Bus", 8);
        traffic.Truck = Vehicle<TranslateTruck>("Truck", "Bus", 8);

        var pool = Make("Pool").AddComponent<ObjectPool>();
        // The pool is handed the dollar and car1 templates.
        pool.objectPrefabs = new[] { dollars.Dollar, traffic.car1 };
        pool.amountToBuffer = new[] { 2 };
        Make("GAv3").AddComponent<GoogleAnalytics>();
    }

    // A road segment 48.96 long, with its road sides and the spawn points of the cars on it.
    static GameObject Platform(string name)
    {
        var platform = Off(Make(name));
        // The sides are solid 1-wide boxes, so with the segment at x 0 the 0.8-wide bike box
        // touches one once its x passes 9.45 or drops below -1.45, within 25.48 of the segment's
        // middle on z.
        Box(Make("RightSide", platform, new Vector3(10.35f, -3, 0)), new Vector3(1, 4, 48.96f));
        Box(Make("LeftSide", platform, new Vector3(-2.35f, -3, 0)), new Vector3(1, 4, 48.96f));
        // Spawn points lie in lanes at x 0.77, 3.53, 4.51 and 7.37, at z offsets from the
        // segment's middle.
        Make("SpwanPoint1", platform, new Vector3(0.77f, 0, -12));
        Make("SpwanPoint2", platform, new Vector3(3.53f, 0, 6));
        Make("SpwanPoint3", platform, new Vector3(4.51f, 0, 18));
        Make("SpwanPoint4", platform, new Vector3(7.37f, 0, -4));
        return platform;
    }

    // A vehicle driving the bike's way: a solid body, a trigger in front, a horn and two turning wheels.
    static GameObject Vehicle<T>(string name, string tag, float length) where T : Component, new()
    {
        var vehicle = Off(Make(name, null, new Vector3(), tag));
        // ahead is the trigger's distance from the middle: half the length plus 2, so 4 for a
        // length-4 car and 6 for a bus.
        float ahead = length / 2 + 2;
        // Every vehicle except TranslateJapCar is turned half round; flipping ahead as well keeps
        // the trigger on the +z side in the world, because the box center turns with the object:
        // (0, 0, -4) turned 180 degrees lands at (0, 0, 4).
        if (typeof(T) != typeof(TranslateJapCar))
        {
            vehicle.transform.localRotation = Quaternion.Euler(0, 180, 0);
            ahead = -ahead;
        }
        Box(vehicle, new Vector3(1.8f, 2, length));
        Box(vehicle, new Vector3(0.6f, 2, 4), true).center = new Vector3(0, 0, ahead);
        vehicle.AddComponent<T>();
        vehicle.AddComponent<CarHornScript>();
        vehicle.AddComponent<AudioSource>();
        // The wheels sit a third of the length from the middle, ±2.67 for a length-8 bus.
        Make("FrontWheel", vehicle, new Vector3(0, -0.6f, length / 3)).AddComponent<CarWheelRotate>();
        Make("RearWheel", vehicle, new Vector3(0, -0.6f, -length / 3)).AddComponent<CarWheelRotate>();
        return vehicle;
    }

    /// <summary>
    /// The parent is set before the local position because the parent setter keeps the world
    /// position; in the other order, BikeCamera's (0, 3, -6) would be kept as a world spot, 39
    /// units ahead of the bike.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = new Vector3(), string tag = "Untagged")
    {
        // The constructor also adds the object to Engine.objects.
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        made.transform.localPosition = position;
        return made;
    }

    static GameObject Off(GameObject made)
    {
        // While loading, switching off sends no OnDisable, since behaviours ignore Refresh until
        // the load ends.
        made.SetActive(false);
        return made;
    }

    static BoxCollider Box(GameObject made, Vector3 size, bool trigger = false)
    {
        // The box is solid unless trigger is true; the collider is returned so callers can set its
        // center.
        var box = made.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        // The Text starts enabled, so Screen prints the label's name with its text, or empty
        // quotes when none is given.
        var label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }
}
