/*
 * Builds every scene's objects in code and registers five builders in build order: Intro, Start,
 * Levels, Loading and Game, at indexes 0 to 4. Engine.Load calls the chosen builder after it
 * clears the old scene. Each builder makes GameObjects, adds the game's components, wires buttons
 * to their handlers and fills private serialized fields through Set. Game assembles a car of nine
 * deformable parts with crushers, a separate box, the pause and complete popups, and the camera
 * that taps are cast from.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that the Unity editor would hold, built from code in build order. Private serialized
/// fields are set by reflection, as Unity's loader does.
/// </summary>
public static class Scenes {

    public static void Register() {
        // A second call adds nothing, so indexes stay fixed and no builder is listed twice.
        if (Engine.scenes.Count > 0) return;
        Engine.scenes.Add(("Intro", Intro));
        Engine.scenes.Add(("Start", Start));
        Engine.scenes.Add(("Levels", Levels));
        Engine.scenes.Add(("Loading", Loading));
        Engine.scenes.Add(("Game", Game));
    }

    static void Intro() {
        var intro = Make("Intro").AddComponent<SceneNum0Script>();
        Btn("Play", intro.ClickPlay);
    }

    static void Start() {
        var start = Make("Start").AddComponent<SC_Start>();
        // Field names are matched at run time, letter for letter, against the names declared on
        // the component.
        Set(start, "isLevelsAvaliable", true);
        Set(start, "isScoresAvaliable", true);
        Btn("Play", start.BtnPlay_Click);
        Make("Car Model").AddComponent<AutoRotate>();
    }

    static void Levels() {
        var levels = Make("Levels").AddComponent<SC_Levels>();
        var list = Make("Level List").transform;
        Set(levels, "isStarsAvaliable", true);
        Set(levels, "goLevels", list);
        // Three level buttons go under Level List; each listener captures the level made in its
        // own pass, so button n hands SCL_Button n to BtnLevel_Click.
        for (int n = 1; n <= 3; n++) {
            var level = Make("Level " + n, list).AddComponent<SCL_Button>();
            var button = level.gameObject.AddComponent<Button>();
            button.onClick.AddListener(() => levels.BtnLevel_Click(level));
            Set(level, "button", button);
            Set(level, "txtLevel", Make("Number", level.transform).AddComponent<Text>());
            Set(level, "imgStar", Enumerable.Range(1, 3).Select(s => Hidden(Make("Star " + s, level.transform))).ToArray());
        }
        Btn("Back", levels.OnBack_Click);
    }

    static void Loading() {
        var loading = Make("Loading").AddComponent<SC_Loading>();
        var bar = Make("Loading Bar");
        bar.AddComponent<LoadingFake>();
        Set(loading, "loadingBar", bar.transform);
        Set(loading, "promoBoard", Make("Promo Board").AddComponent<Image>());
        Set(loading, "promoScreen", Enumerable.Range(1, 4).Select(n => new Sprite { name = "Promo " + n }).ToArray());
    }

    static void Game() {
        var game = Make("Game").AddComponent<GameController>();
        var popups = Make("Popups").AddComponent<PopupManager>();
        Set(game, "popupManager", popups);
        game.cS = Make("Canvas").AddComponent<CanvasScaler>();
        game.imgCam = Make("Camera Image").AddComponent<RawImage>();
        game.img = Make("Overlay").AddComponent<Image>();
        game.img.color = new Color(1, 1, 1, 0);
        Set(popups, "btnPause", Btn("Pause", game.BtnPause_Click).gameObject);
        Set(popups, "backDark", Hidden(Make("Back Dark")));
        var pause = Hidden(Make("Pause Panel"));
        Set(popups, "pnlPause", pause);
        Btn("Resume", game.BtnResume_Click, pause.transform);
        Btn("Menu", game.BtnMenu_Click, pause.transform);
        Btn("Restart", game.BtnRestart_Click, pause.transform);
        var complete = Hidden(Make("Complete Panel"));
        Set(popups, "pnlComplete", complete);
        Btn("Next", game.BtnNext_Click, complete.transform);
        var stars = Hidden(Make("Stars", complete.transform));
        Set(popups, "pnlStars", stars);
        // These stars stay inactive in the hierarchy while Stars or Complete Panel is hidden, even
        // after they are set active themselves.
        Set(popups, "imgStar", Enumerable.Range(1, 3).Select(n => Hidden(Make("Star " + n, stars.transform))).ToArray());
        Set(popups, "goWin", Hidden(Make("Win", complete.transform)));
        Set(popups, "goFail", Hidden(Make("Fail", complete.transform)));
        var scores = Hidden(Make("Scores", complete.transform));
        Set(popups, "pnlScores", scores);
        Set(popups, "txtCurScore", Make("Score", scores.transform).AddComponent<Text>());
        Set(popups, "txtHighScore", Make("High Score", scores.transform).AddComponent<Text>());
        Btn("Turn", game.btnTurn);

        // Tagged MainCamera so that Camera.main finds it. ScreenPointToRay starts the ray at the
        // screen x, y and this z of -10 and points it along +z, so while the car is unturned a tap
        // at (0, 2) aims at the hood.
        var camera = Make("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        game.filt = camera.AddComponent<CameraFilterPack_AAA_SuperComputer>();

        var car = Make("Car Gazel");
        var actions = Make("User Actions").AddComponent<UserActions>();
        actions.rotationCar = car.AddComponent<RotationCar>();
        actions.carPrafab = car;
        actions.buttonCrashing = Btn("Crash", actions.Crashign_Action);
        actions.buttonHanding = Btn("Hand", actions.Handign_Action);
        // Hand starts disabled, so show prints it as not interactable; Repair below starts hidden,
        // so show leaves it out.
        actions.buttonHanding.interactable = false;
        Btn("Settings", actions.Settings_Action);
        actions.buttonExposion = Btn("Explosion", actions.Explosion_Action).gameObject;
        actions.buttonRepair = Hidden(Btn("Repair", actions.Repair_Action).gameObject);
        actions.settingCanvas = Hidden(Make("Settings Panel"));
        actions.sensitivitySlider = Make("Sensitivity", actions.settingCanvas.transform).AddComponent<Slider>();
        // Read at build time, before RotationCar.Start loads the saved Speed, so the slider starts
        // at the field's 5 whatever was saved.
        actions.sensitivitySlider.value = actions.rotationCar.speed;
        actions.sensitivitySlider.onValueChanged.AddListener(value => actions.Sensitivity_Action());
        Btn("Ok", actions.SettingsOk_Action, actions.settingCanvas.transform);
        actions.explosionSound = Make("Explosion Sound").AddComponent<AudioSource>();
        Make("Explosion Effect").tag = "Explosion";

        // Parts sit around the car root: the hood at (0, 2), the doors at x ±2, the trunk at (0,
        // -2), the wheels at the four (±2, ±2) corners and Migalka in the middle, tagged Weel
        // though it has no WheelCar.
        var hood = Part("Hood", car, 0, 2);
        hood.gameObject.AddComponent<HoodCar>();
        var doorLeft = Part("Door L", car, -2, 0);
        doorLeft.gameObject.AddComponent<DoorCar>().leftRightDoor = true;
        var doorRight = Part("Door R", car, 2, 0);
        doorRight.gameObject.AddComponent<DoorCar>().leftRightDoor = false;
        actions.meshDeformers = new[] {
            hood, doorLeft, doorRight, Part("Trunk", car, 0, -2),
            Wheel(car, -2, 2, WeelPosition.LEFT_FORWARD), Wheel(car, 2, 2, WeelPosition.RIGHT_FORWARD),
            Wheel(car, -2, -2, WeelPosition.LEFT_BACK), Wheel(car, 2, -2, WeelPosition.RIGHT_BACK),
            Part("Migalka", car, 0, 0, "Weel")
        };

        // Made at top level, 6 units along x from the car root, and only its grid goes to
        // Experement; it gets no Collider, so Physics.Raycast never hits it.
        var box = Make("Box", null, 6, 0);
        box.AddComponent<Experement>().meshFF = Grid(box);
    }

    /// <summary>
    /// A car part: a flat 3x3 grid mesh one unit across, a box collider, a kinematic body, sounds and
    /// a MeshDeformer with five crushers tagged "Carsher".
    /// </summary>
    static MeshDeformer Part(string name, GameObject car, float x, float y, string tag = "Untagged") {
        var part = Make(name, car.transform, x, y);
        part.tag = tag;
        var filter = Grid(part);
        // Physics.Raycast skips objects without a Collider, so this is what lets a tap reach the
        // part.
        part.AddComponent<Collider>();
        part.AddComponent<Rigidbody>().isKinematic = true;
        var deformer = part.AddComponent<MeshDeformer>();
        deformer.deformableMeshFilters = new[] { filter };
        deformer.scrapSound = Make("Scrap Sound", part.transform).AddComponent<AudioSource>();
        deformer.destroySound = Make("Destroy Sound", part.transform).AddComponent<AudioSource>();
        // Five crushers sit in a row across the part: n from 0 to 4 gives x of -0.4, -0.2, 0, 0.2
        // and 0.4, and each pushes along -z at speed 50.
        deformer.crushers = Enumerable.Range(0, 5).Select(n => {
            var crusher = Make("Crusher", part.transform, n * 0.2f - 0.4f);
            crusher.tag = "Carsher";
            crusher.AddComponent<Rigidbody>();
            var push = crusher.AddComponent<Crusher>();
            push.direction = new Vector3(0, 0, -1);
            push.speed = 50;
            return crusher;
        }).ToArray();
        return deformer;
    }

    static MeshDeformer Wheel(GameObject car, float x, float y, WeelPosition position) {
        var deformer = Part("Wheel Gazel", car, x, y, "Weel");
        var wheel = deformer.gameObject.AddComponent<WheelCar>();
        wheel.weelPosition = position;
        wheel.drillSound = Make("Drill Sound", deformer.transform).AddComponent<AudioSource>();
        // Wheels on the +x side are turned half a turn about y; those at x -2 keep the car's
        // facing.
        if (x > 0)
            deformer.transform.Rotate(0, 180, 0);
        return deformer;
    }

    static MeshFilter Grid(GameObject owner) {
        var filter = owner.AddComponent<MeshFilter>();
        // Index i gives column i % 3 and row i / 3, so x and y run over -0.5, 0 and 0.5 with z at
        // 0; for example, i = 5 is (0.5, 0, 0).
        filter.mesh.vertices = Enumerable.Range(0, 9).Select(i => new Vector3(i % 3 * 0.5f - 0.5f, i / 3 * 0.5f - 0.5f, 0)).ToArray();
        return filter;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) {
        var made = new GameObject(name);
        // The parent is set before the position, so x, y and z are local to it; a null parent puts
        // the object at top level.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static Button Btn(string name, Action click, Transform parent = null) {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// An inactive object and its children are skipped by GameObject.Find and by the frame loop
    /// until something sets the object active.
    /// </summary>
    static GameObject Hidden(GameObject hidden) {
        hidden.SetActive(false);
        return hidden;
    }

    public static void Set(object target, string field, object value) {
        // Walks from the runtime type up through its base types, because a private field is found
        // only on the type that declares it. A name found on no type ends the walk at a null type
        // and throws a NullReferenceException.
        for (var type = target.GetType(); ; type = type.BaseType) {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info != null) { info.SetValue(target, value); return; }
        }
    }
}
