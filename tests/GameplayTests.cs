/*
 * Each test loads a scene through GameTest, feeds text commands such as click, tap, drag, hit, key
 * and wait to Commands.Run, and then checks the scene name, PlayerPrefs, static game state and
 * objects found by name. Timed checks read the state after a wait and bracket it between two
 * values. Some tests skip the commands and call game methods such as LevelComplete,
 * ButtonScaleDown or Explosion_Action directly, or build objects by hand. A static value that
 * GameTest does not reset carries from one test into the next.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test for each part of the game, driven as a player or a caller drives it.</summary>
public class GameplayTests : GameTest {

    [Fact]
    public void IntroPlayGoesToStart() {
        Load("Intro");
        Run("click Play");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void StartPlayGoesToLevelsOrWithoutLevelsThroughLoadingToGame() {
        Load("Start");
        Run("click Play");
        Assert.Equal("Levels", Scene);

        // Start is reloaded so the flag change applies to a fresh start script. With
        // isLevelsAvaliable off, Play goes through Loading, which has handed over to Game 2.2 s
        // later.
        Load("Start");
        Scenes.Set(Find<SC_Start>("Start"), "isLevelsAvaliable", false);
        Run("click Play");
        Assert.Equal("Loading", Scene);
        Run("wait 2.2");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void LevelsAreNumberedLockedShowStarsAndOpenTheGame() {
        // Only level 2 gets keys. Level 3 has no level_3_unlocked key, so PlayerPrefs.GetInt reads
        // 0 for it and its button is locked.
        PlayerPrefs.SetInt("level_2_unlocked", 1);
        PlayerPrefs.SetInt("level_2_stars", 2);
        Load("Levels");
        // A level button's first child holds its number text, and children 1 to 3 are its stars,
        // so 2 stars read as true, true, false.
        Assert.Equal("3", GameObject.Find("Level 3").transform.GetChild(0).GetComponent<Text>().text);
        Assert.False(Find<Button>("Level 3").interactable);
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => GameObject.Find("Level 2").transform.GetChild(i + 1).gameObject.activeSelf));

        // Clicking an open level sets GameParameters.currentLevel to its number while the Loading
        // scene runs.
        Run("click Level 2");
        Assert.Equal(("Loading", 2), (Scene, GameParameters.currentLevel));
        Run("wait 2.2");
        Assert.Equal("Game", Scene);

        Load("Levels");
        Run("click Back");
        Assert.Equal("Start", Scene);
    }

    [Fact]
    public void LoadingShowsEachPromoHalfASecondThenTheTarget() {
        // Promos change every half second. At 0.05 s the first shows and at 0.55 s the second. At
        // 1.85 s, floor(1.85 / 0.5) = 3 gives the fourth, still in Loading. By 2.15 s Game has
        // taken over.
        SC_Loading.StartLoadingScene("Game");
        Run("wait 0.05");
        var board = Find<Image>("Promo Board");
        Assert.Equal("Promo 1", board.sprite.name);
        Run("wait 0.5");
        Assert.Equal("Promo 2", board.sprite.name);
        Run("wait 1.3");
        Assert.Equal(("Loading", "Promo 4"), (Scene, board.sprite.name));
        Run("wait 0.3");
        Assert.Equal("Game", Scene);
    }

    [Fact]
    public void EscapeGoesBackButNotFromLoadingAndButtonsScale() {
        Load("Levels");
        var levels = Find<SC_Levels>("Levels");
        var open = GameObject.Find("Level 1").transform;
        var locked = GameObject.Find("Level 3").transform;
        // Level 1 is open and Level 3 is locked, so a press scales only the open button, to 0.85,
        // and a release brings it back to 1.
        levels.ButtonScaleDown(open);
        levels.ButtonScaleDown(locked);
        Assert.Equal((0.85f, 1f), (open.localScale.x, locked.localScale.x));
        levels.ButtonScaleUp(open);
        Assert.Equal(1f, open.localScale.x);
        Run("key escape");
        Assert.Equal("Start", Scene);

        // GameParameters.useLevels is static and GameTest resets only PlayerPrefs and the time
        // scale, so this true value carries into later tests.
        GameParameters.useLevels = true;
        Load("Game");
        Run("key escape");
        Assert.Equal("Levels", Scene);

        // Escape is pressed 0.1 s into a load, long before Loading ends, and the scene must stay
        // on Loading.
        SC_Loading.StartLoadingScene("Game");
        Run("wait 0.1", "key escape");
        Assert.Equal("Loading", Scene);
    }

    [Fact]
    public void PauseResumeMenuAndRestartKeepTheTimeScale() {
        // A time scale of 0 marks the pause. Menu and Restart are both pressed while paused, so
        // reading 1 afterwards shows that each of them sets the time scale back.
        Load("Game");
        Run("click Pause");
        Assert.Equal((0f, true), (Time.timeScale, Shown("Pause Panel")));
        Run("click Resume");
        Assert.Equal((1f, false), (Time.timeScale, Shown("Pause Panel")));
        Run("click Pause", "click Menu");
        Assert.Equal(("Start", 1f), (Scene, Time.timeScale));

        Load("Game");
        Run("click Pause", "click Restart");
        Assert.Equal(("Game", 1f), (Scene, Time.timeScale));
    }

    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndShowsTheResult() {
        // PlayerPrefs start empty, so a first win on level 1 with score 50 and 2 stars unlocks
        // level 2, stores 2 stars and takes 50 as the high score.
        PlayLevelOne(50).LevelComplete(true, 2);
        Assert.Equal((1, 2, 50), (PlayerPrefs.GetInt("level_2_unlocked"), PlayerPrefs.GetInt("level_1_stars"), PlayerPrefs.GetInt("HighScore")));
        Assert.True(Shown("Win") && Shown("Star 2") && !Shown("Star 3") && !Shown("Fail"));
        Assert.Equal(("50", "50"), (Find<Text>("Score").text, Find<Text>("High Score").text));

        // Next reloads Levels with time running, and there the level 2 button reads the new
        // unlocked key.
        Run("click Next");
        Assert.Equal(("Levels", 1f), (Scene, Time.timeScale));
        Assert.True(Find<Button>("Level 2").interactable);
    }

    [Fact]
    public void TurnFadesTheOverlayInAndOut() {
        Load("Game");
        var overlay = Find<Image>("Overlay");
        // Each Turn fades the overlay over about two seconds: the first to an alpha between 0.8
        // and 1, the second back to near 0.
        Run("click Turn", "wait 2.1");
        Assert.InRange(overlay.color.a, 0.8f, 1f);
        Run("click Turn", "wait 2.1");
        Assert.InRange(overlay.color.a, -0.1f, 0.1f);
    }

    [Fact]
    public void DragTurnsTheCarAndSettingsSaveTheSpeed() {
        Load("Game");
        // A drag of 10 followed by one second turns the car to a yaw between 45 and 50.1 degrees.
        Run("drag 10", "wait 1");
        Assert.InRange(GameObject.Find("Car Gazel").transform.rotation.eulerAngles.y, 45f, 50.1f);

        // Ok saves the slider value as Speed and closes the panel. A fresh Game scene reads the
        // value into RotationCar.speed within 0.1 s.
        Run("click Settings", "slide Sensitivity 8", "click Ok");
        Assert.Equal((8f, false), (PlayerPrefs.GetFloat("Speed"), Shown("Settings Panel")));
        Load("Game");
        Run("wait 0.1");
        Assert.Equal(8, Find<RotationCar>("Car Gazel").speed);
    }

    [Fact]
    public void CrashTapsShowCrushersThenThrowThePart() {
        Load("Game");
        // Each tap at (0, 2) lands on the hood and turns on one crusher. With a pressThreshold of
        // 3, for example, taps 1 to 3 show crushers and tap 4 makes the body dynamic, throws it up
        // at 10 and unparents it.
        Run("click Crash");
        var hood = Find<MeshDeformer>("Hood");
        int presses = hood.pressThreshold;
        for (int i = 0; i < presses; i++)
            Run("tap 0 2");
        Assert.Equal(presses, hood.crushers.Count(c => c.activeSelf));
        Assert.NotNull(hood.transform.parent);
        Run("tap 0 2");
        var body = hood.GetComponent<Rigidbody>();
        Assert.Equal((false, 10f), (body.isKinematic, body.velocity.y));
        Assert.Null(hood.transform.parent);
    }

    [Fact]
    public void HandTapsUnscrewAWheelAndScrewItBack() {
        Load("Game");
        // Taps at (-2, 2) and (2, -2) reach wheels[0] and wheels[3]. After 1.5 s both have target
        // 1 and have moved 0.3 outward, from x -2 to -2.3 and from 2 to 2.3. The same taps bring
        // them back.
        var wheels = GameObject.FindGameObjectsWithTag("Weel");
        Run("tap -2 2", "tap 2 -2", "wait 1.5");
        Assert.Equal((1, 1), (wheels[0].GetComponent<WheelCar>().target, wheels[3].GetComponent<WheelCar>().target));
        Assert.InRange(wheels[0].transform.localPosition.x, -2.31f, -2.3f);
        Assert.InRange(wheels[3].transform.localPosition.x, 2.3f, 2.31f);
        Run("tap -2 2", "tap 2 -2", "wait 1.5");
        Assert.Equal((0, 0), (wheels[0].GetComponent<WheelCar>().target, wheels[3].GetComponent<WheelCar>().target));
        Assert.InRange(wheels[0].transform.localPosition.x, -2f, -1.99f);
        Assert.InRange(wheels[3].transform.localPosition.x, 1.99f, 2f);

        // A wheel is built by hand under a parent scaled 0.1 and turned 180 degrees. Setting open
        // flips its target from 0 to 1 between 1 and 2.1 s later. Its local x then ends near 5,
        // which is 0.5 in world units under the 0.1 scale.
        var model = new GameObject("Model");
        model.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        var wheel = new GameObject("Wheel 2107").AddComponent<WheelCar>();
        wheel.transform.parent = model.transform;
        wheel.transform.Rotate(0, 180, 0);
        Run("wait 0.1");
        wheel.open = true;
        Run("wait 1");
        Assert.Equal(0, wheel.target);
        Run("wait 1.1");
        Assert.Equal(1, wheel.target);
        Assert.InRange(wheel.transform.localPosition.x, 5f, 5.05f);
    }

    [Fact]
    public void ExplosionPushesCrushersOutOnceAndShowsRepair() {
        Load("Game");
        // One Explosion leaves 45 objects tagged Carsher, drops every deformer's pressThreshold to
        // 0 and swaps the Explosion button for Repair.
        Run("click Explosion");
        Assert.Equal(45, GameObject.FindGameObjectsWithTag("Carsher").Length);
        var actions = Find<UserActions>("User Actions");
        Assert.All(actions.meshDeformers, d => Assert.Equal(0, d.pressThreshold));
        Assert.True(Shown("Repair") && !Shown("Explosion"));

        // A second Explosion_Action leaves the restored threshold of 3 alone, so the explosion
        // applies only once.
        actions.meshDeformers[0].pressThreshold = 3;
        actions.Explosion_Action();
        Assert.Equal(3, actions.meshDeformers[0].pressThreshold);
    }

    [Fact]
    public void EveryFourthRepairAsksForAVideoFirst() {
        // The handler is cleared first so that one left by an earlier test cannot satisfy the null
        // check below.
        AdsController.Instance().onVideoFinished = null;
        Load("Game");
        // The tyu counter runs 1, 2, 3 while the scene stays on Game and Repair is hidden each
        // time. The fourth Repair sets onVideoFinished, resets tyu to 0 and destroys the old hood,
        // so that reference converts to false.
        for (int count = 1; count <= 3; count++) {
            Run("click Explosion", "click Repair");
            Assert.Equal(("Game", count, false), (Scene, PlayerPrefs.GetInt("tyu"), Shown("Repair")));
        }
        Assert.Null(AdsController.Instance().onVideoFinished);
        var before = GameObject.Find("Hood");
        Run("click Explosion", "click Repair");
        Assert.NotNull(AdsController.Instance().onVideoFinished);
        Assert.Equal((0, false), (PlayerPrefs.GetInt("tyu"), (bool)before));
    }

    [Fact]
    public void CollisionsDentMeshesAndACrusherGoesOnItsFirst() {
        Load("Game");
        // Two equal hits of 5 dent the parts differently: hood vertex 4 moves to z 0.1, and box
        // vertex 0 moves to z 0.5.
        Run("hit Hood 0 0 5", "hit Box 0 0 5");
        Assert.Equal(0.1f, Find<MeshFilter>("Hood").mesh.vertices[4].z, 0.005f);
        Assert.Equal(0.5f, Find<MeshFilter>("Box").mesh.vertices[0].z, 0.0001f);

        // In crash mode a tap at (0, -2) sends a crusher off at a z velocity of -1. Its first hit
        // destroys it, so the reference converts to false.
        Run("click Crash", "tap 0 -2", "wait 0.1");
        var crusher = GameObject.Find("Crusher");
        Assert.Equal(-1f, crusher.GetComponent<Rigidbody>().velocity.z, 0.0001f);
        Run("hit Crusher 0 0 1");
        Assert.False(crusher);
    }

    [Fact]
    public void ModelsAndSpinnerTurn() {
        Load("Start");
        Run("wait 1");
        // After one second the car model has turned 20 degrees about y. The loading bar reads 260
        // degrees about z, as eulerAngles reports it between 0 and 360.
        Assert.Equal(20f, GameObject.Find("Car Model").transform.rotation.eulerAngles.y, 0.5f);
        SC_Loading.StartLoadingScene("Game");
        Run("wait 1");
        Assert.Equal(260f, GameObject.Find("Loading Bar").transform.rotation.eulerAngles.z, 2f);
    }
}
