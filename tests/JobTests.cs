/*
 * Drives the game end to end by sending named commands such as "Play", "wait 2" or "press F" to
 * Scenes.Run. It then checks the scene by looking up objects by name in Engine.objects and reading
 * their Image fill, Animator state, activity and position. The constructor resets the prefs file
 * and every static flag the scripts share, because each test starts from a fresh menu. Play is the
 * usual way in: it opens the menu, picks a hero and level, and lets the mission text finish before
 * gameplay begins.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using FluffyUnderware.Curvy.Controllers;

// The engine stand-in and the scripts keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, through the start's scenes and commands, then the rules they rest on.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this runs before each one. Pause and the
    /// finished mission text set timeScale to 0, and the static flags below survive between tests,
    /// so leaving any of them would leak into the next test.
    /// </summary>
    public JobTests()
    {
        File.Delete("PlayerPrefs.txt");
        Time.timeScale = 1;
        Input.held.Clear();
        Engine.quit = false;
        MainManger.isNext = false;
        TrafficController.stopWheelRotation = false;
    }

    static void Run(params string[] lines)
    {
        // Commands run strictly in the given order, each passed to Scenes.Run exactly as written.
        foreach (var line in lines) Scenes.Run(line);
    }

    /// <summary>
    /// FirstOrDefault gives null for an unknown name, so the helpers below throw
    /// NullReferenceException instead of failing an assertion.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
    static bool Active(string name) => Find(name).activeInHierarchy;
    /// <summary>
    /// Bars are read as fractions: fillAmount 1 is full and 0 is empty, and tests set it to 0
    /// directly to force a death.
    /// </summary>
    static Image Bar(string name) => Find(name).GetComponent<Image>();
    static string State(string name) => Find(name).GetComponent<Animator>().state;

    // Picks the hero and the level, lets the mission text finish, closes it and plays on.
    static void Play(int hero, int level)
    {
        Scenes.Open();
        // The mission text is not complete after 0.5 s but is complete after 2 s, and by then it
        // has frozen timeScale at 0; Okay closes the text and Resume sets timeScale back to 1.
        Run("Play", "PlayerSelectionFunction " + hero, "LevelFunction " + level, "wait 2", "Okay", "Resume");
    }

    [Fact]
    public void MenuUnlocksTheNextLevelAndTheSecondHeroAtFiveCompleted()
    {
        // With 5 completed, levels 1 through 6 open (one beyond the count) and the second hero
        // unlocks; with 4 completed, as in the next test, she stays locked.
        PlayerPrefs.SetInt("LevelsCompleted", 5);
        Scenes.Open();
        Assert.All(Enumerable.Range(1, 6), i => Assert.True(Find("Level" + i).GetComponent<Button>().interactable));
        Assert.False(Find("Level7").GetComponent<Button>().interactable);
        Assert.True(Find("GirlButton").GetComponent<Button>().interactable);
        // The circle and lockbutton objects are the lock markers, shown only while the second hero
        // is locked.
        Assert.False(Find("circle").activeSelf || Find("lockbutton").activeSelf);
    }

    [Fact]
    public void SecondHeroStaysLockedAtFourCompleted()
    {
        PlayerPrefs.SetInt("LevelsCompleted", 4);
        Scenes.Open();
        Assert.False(Find("GirlButton").GetComponent<Button>().interactable);
        Assert.True(Find("circle").activeSelf && Find("lockbutton").activeSelf);
    }

    [Fact]
    public void MenuPanelsOpenAndCloseAndLinksOpen()
    {
        Scenes.Open();
        Run("Play");
        Assert.True(Active("PlayerSelection"));
        Run("Back");
        Assert.False(Active("PlayerSelection"));
        Run("Play", "selectionback");
        Assert.False(Active("PlayerSelection"));
        Run("Play", "PlayerSelectionFunction 0", "LevelBack");
        Assert.True(Active("PlayerSelection") && !Active("LevelSelection"));
        Run("GirlTextButton");
        Assert.True(Active("unlocktext"));
        // Alpha 1 means the unlock hint is fully visible right after the click.
        Assert.Equal(1, Find("unlocktext").GetComponent<CanvasRenderer>().alpha);
        Run("Exit");
        Assert.True(Active("exitPanel"));
        Run("No");
        Assert.False(Active("exitPanel"));
        var console = new StringWriter();
        var output = System.Console.Out;
        // The link commands report their URLs on the console, so Console.Out is swapped for a
        // StringWriter and put back before the assertions.
        System.Console.SetOut(console);
        Run("RateUs", "MoreGames");
        System.Console.SetOut(output);
        Assert.Contains("details?id=", console.ToString());
        Assert.Contains("developer?id=", console.ToString());
        // Exit and No must not quit; only Yes sets Engine.quit.
        Assert.False(Engine.quit);
        Run("Yes");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void PickedHeroAndLevelGoThroughTheCutSceneToGameplay()
    {
        Scenes.Open();
        Run("Play", "PlayerSelectionFunction 1");
        Assert.Equal(1, MainMenuHandler.playerNum);
        Assert.True(Active("LevelSelection") && !Active("PlayerSelection"));
        // LevelFunction is called directly on the first active MainMenuHandler, so the loading
        // panel can be checked before the frame that changes scenes runs.
        Engine.Active<MainMenuHandler>()[0].LevelFunction(3);
        Assert.True(Active("LoadingPanel"));
        var console = new StringWriter();
        var output = System.Console.Out;
        System.Console.SetOut(console);
        // One frame is enough to load the cut scene and then GamePlay, in that order, as the
        // captured output shows.
        Engine.Frame();
        System.Console.SetOut(output);
        Assert.Equal(3, MainMenuHandler.levelnumber);
        // Carriage returns are removed so the comparison holds whatever line ending the console
        // writes.
        Assert.Equal("scene cutScene\nscene GamePlay\n", console.ToString().Replace("\r", ""));
    }

    [Fact]
    public void GameplayIsSetUpForTheGirlAtLevelThree()
    {
        Scenes.Open();
        Run("Play", "PlayerSelectionFunction 1", "LevelFunction 3");
        Assert.True(Active("GirlMission3") && !Active("HeroMission3"));
        Assert.True(Active("Girl") && !Active("Hero"));
        // The chosen hero is placed on the spawn point for the level number.
        Assert.Equal(Find("PlayerPosition3").transform.position, Find("Girl").transform.position);
        Assert.Equal("enemy3", Bar("EnemyImage").sprite.name);
        Assert.True(Active("Mission3") && !Active("Mission2") && Active("Enemy3"));
    }

    [Fact]
    public void MissionTextIsTypedThenFreezesAndOkayClosesIt()
    {
        Scenes.Open();
        Run("Play", "PlayerSelectionFunction 0", "LevelFunction 1", "wait 0.5");
        var typed = Find("HeroMission1Text").GetComponent<Text>().text;
        // After 0.5 s only 3 to 6 characters are typed; xUnit's StartsWith takes the expected
        // prefix first, so this checks that the typed text is a prefix of the full sentence.
        Assert.InRange(typed.Length, 3, 6);
        Assert.StartsWith(typed, "Defeat the enemy");
        // Time keeps running while the text types and stops only once the full text is shown.
        Assert.Equal(1, Time.timeScale);
        Run("wait 1.5");
        Assert.Equal("Defeat the enemy", Find("HeroMission1Text").GetComponent<Text>().text);
        Assert.Equal(0, Time.timeScale);
        Run("Okay");
        Assert.False(Active("HeroMission1") || Active("GirlMission1"));
        Assert.True(Active("Mission1"));
    }

    [Fact]
    public void PauseResumeRestartHomeAndNext()
    {
        Play(0, 1);
        Run("Pause");
        Assert.True(Active("PausePanel"));
        Assert.Equal(0, Time.timeScale);
        Run("Resume");
        Assert.False(Active("PausePanel"));
        Assert.Equal(1, Time.timeScale);
        Run("press F");
        // A key press fires even without the Fire button, so enemy health drops below 1.
        Assert.True(Bar("enemyhealth").fillAmount < 1);
        Run("Pause", "Restart");
        Assert.Equal("GamePlay", Engine.scene);
        // Restart reloads GamePlay with the enemy at full health and time running.
        Assert.Equal(1, Bar("enemyhealth").fillAmount);
        Assert.Equal(1, Time.timeScale);
        Run("Pause", "Home");
        Assert.Equal("MAINMENU", Engine.scene);
        Assert.Equal(1, Time.timeScale);
        // Home returns to the menu with level selection closed, while Next returns with level
        // selection open so the player can pick another level.
        Assert.False(Active("LevelSelection"));
        Play(0, 1);
        Run("Next");
        Assert.Equal("MAINMENU", Engine.scene);
        Assert.True(Active("LevelSelection") && !Active("PlayerSelection"));
    }

    [Fact]
    public void FireButtonRunsTheBeamAtTheEnemyWhileHeld()
    {
        Play(0, 1);
        Run("Fire", "wait 2");
        Assert.True(Active("HeroBeam"));
        // Two seconds of beam leave stamina between 0.7 and 0.9 and enemy health between 0.85 and
        // 0.95; the ranges allow for frame timing.
        Assert.InRange(Bar("stamina").fillAmount, 0.7f, 0.9f);
        Assert.Equal("hit", State("Enemy1"));
        Assert.True(ActivationScript.isActivated);
        Assert.InRange(Bar("enemyhealth").fillAmount, 0.85f, 0.95f);
        Assert.Contains(Engine.objects, o => o.name == "hitParticles(Clone)" && o.activeSelf);
        var stamina = Bar("stamina").fillAmount;
        Run("NoFire");
        Assert.False(Active("HeroBeam"));
        Run("wait 1");
        // Once the beam stops, stamina refills over the following second.
        Assert.True(Bar("stamina").fillAmount > stamina);
    }

    [Fact]
    public void EmptyStaminaStopsTheFireButtonButNotTheKey()
    {
        Play(0, 1);
        // With stamina at 0 the Fire button does nothing, but holding F still fires the beam.
        Bar("stamina").fillAmount = 0;
        Run("Fire", "wait 0.5");
        Assert.False(Active("HeroBeam"));
        Assert.Equal(1, Bar("enemyhealth").fillAmount);
        Run("NoFire", "hold F", "wait 0.5");
        Assert.True(Active("HeroBeam"));
        Assert.True(Bar("enemyhealth").fillAmount < 1);
    }

    [Fact]
    public void PunchThatReachesTheEnemyHitsOnce()
    {
        Play(0, 1);
        Run("press P");
        Assert.Equal("Punch", State("Hero"));
        var enemy = Find("Enemy1").transform;
        // Placing the enemy on the fist makes contact happen during the next wait.
        enemy.position = Find("HeroFist").transform.position;
        Run("wait 0.1");
        // One punch takes between 0.05 and 0.1 off enemy health.
        Assert.InRange(Bar("enemyhealth").fillAmount, 0.9f, 0.95f);
        Assert.Equal("hit", State("Enemy1"));
        Assert.True(Find("HeroFist").GetComponent<AudioSource>().isPlaying);
        var health = Bar("enemyhealth").fillAmount;
        // The enemy is moved away and back onto the fist, and health stays the same, so one punch
        // counts only one hit.
        enemy.position = new Vector3(0, 0, 100);
        Run("wait 0.1");
        enemy.position = Find("HeroFist").transform.position;
        Run("wait 0.1");
        Assert.Equal(health, Bar("enemyhealth").fillAmount);
    }

    [Fact]
    public void KickAndPunchWindowsCloseAfterOnePointTwoSeconds()
    {
        Play(0, 1);
        Run("press K");
        Assert.Equal("Kick", State("Hero"));
        Assert.True(PlayerAnimationHandler.kickOccured);
        // The kick flag is set at once; a punch started within the window is still flagged at 1.1
        // s, and 0.2 s later both flags are cleared.
        Run("Punch", "wait 1.1");
        Assert.True(PlayerAnimationHandler.PunchOccured);
        Run("wait 0.2");
        Assert.False(PlayerAnimationHandler.kickOccured || PlayerAnimationHandler.PunchOccured);
        Find("Enemy1").transform.position = Find("HeroFist").transform.position;
        // Contact after the windows have closed does no damage.
        Run("wait 0.1");
        Assert.Equal(1, Bar("enemyhealth").fillAmount);
    }

    [Fact]
    public void FlightHoldsTheCameraClimbsToSixtyFiveAndFallsWhenOff()
    {
        Play(0, 1);
        // The first FlyFunction starts flight: the camera becomes a child of the hero, smoothing
        // is turned off and gravity drops to -5, and one second of Up climbs into the 60 to 68
        // range around the ceiling.
        Run("FlyFunction", "Up", "wait 1");
        Assert.Same(Find("Hero").transform, Find("Camera").transform.parent);
        Assert.False(Find("Camera").GetComponent<TPCamera>().useSmooth);
        Assert.Equal(-5, Physics.gravity.y);
        Assert.InRange(Find("Hero").transform.position.y, 60, 68);
        // The second FlyFunction ends flight: the camera is unparented and smoothed again, gravity
        // becomes -200, and the hero falls back to y 0 within 2 s.
        Run("NoUp", "FlyFunction");
        Assert.Null(Find("Camera").transform.parent);
        Assert.True(Find("Camera").GetComponent<TPCamera>().useSmooth);
        Assert.Equal(-200, Physics.gravity.y);
        Assert.Equal("Falling", State("Hero"));
        Run("wait 2");
        Assert.Equal(0, Find("Hero").transform.position.y);
    }

    [Fact]
    public void ClimbingOnlyWhileFlying()
    {
        Play(0, 1);
        // Up does nothing unless FlyFunction has started flight.
        Run("Up", "wait 0.5");
        Assert.Equal(0, Find("Hero").transform.position.y);
    }

    [Fact]
    public void DefeatedEnemyDiesAndTheLevelIsSavedAfterFiveSeconds()
    {
        Play(0, 3);
        Bar("enemyhealth").fillAmount = 0;
        // The enemy dies at once, but the completion panel only appears between 4.9 and 5.1 s, and
        // the level number is saved then.
        Run("wait 4.9");
        Assert.True(EnemyHealthHandler.enemyDead);
        Assert.False(Active("LevelCompleted"));
        Run("wait 0.2");
        Assert.True(Active("LevelCompleted"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    [Fact]
    public void ProgressIsOnlyRaisedAndLevelTenCongratulates()
    {
        PlayerPrefs.SetInt("LevelsCompleted", 5);
        Play(0, 2);
        Bar("enemyhealth").fillAmount = 0;
        Run("wait 5.1");
        Assert.True(Active("LevelCompleted"));
        // Finishing level 2 with 5 already saved leaves 5, because progress is never lowered.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsCompleted"));
        Play(0, 10);
        Bar("enemyhealth").fillAmount = 0;
        Run("wait 5.1");
        // Level 10 shows the congratulation panel instead of LevelCompleted and leaves the saved
        // count at 5.
        Assert.True(Active("CongratulationPanel") && !Active("LevelCompleted"));
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsCompleted"));
    }

    [Fact]
    public void DefeatedPlayerDiesAndFailsAfterFiveSeconds()
    {
        Play(0, 1);
        Bar("phealth").fillAmount = 0;
        // Within 0.1 s the player is dead, the mobile controls are hidden and the Dead animation
        // plays; the failed panel appears between 4.9 and 5.1 s later.
        Run("wait 0.1");
        Assert.True(PlayerHealthHandler.playerdead);
        Assert.False(Active("MobileControls"));
        Assert.Equal("Dead", State("Hero"));
        Run("wait 4.8");
        Assert.False(Active("FailedPanel"));
        Run("wait 0.2");
        Assert.True(Active("FailedPanel"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    public void EnemyIdlesUntilActivatedChasesFiresAndDies(int level)
    {
        // For levels 1 to 4 the enemy starts 15 units ahead in z and idles silently until the
        // first press. It walks after 0.2 s and fires after another 3 s. On death its collider is
        // disabled and its Rigidbody removed, so the body stays where it fell.
        Play(0, level);
        var enemy = "Enemy" + level;
        Run("wait 1");
        Assert.Equal("idle", State(enemy));
        Assert.Equal(15, Find(enemy).transform.position.z - Find("Hero").transform.position.z);
        Assert.False(Find("Camera").GetComponent<AudioSource>().isPlaying);
        Run("press F", "wait 0.2");
        Assert.Equal("Walk", State(enemy));
        Run("wait 3");
        Assert.Equal("Fire", State(enemy));
        Bar("enemyhealth").fillAmount = 0;
        Run("wait 0.1");
        Assert.Equal("Death", State(enemy));
        Assert.False(Find(enemy).GetComponent<CapsuleCollider>().enabled);
        Assert.Null(Find(enemy).GetComponent<Rigidbody>());
        var body = Find(enemy).transform.position;
        Run("wait 1");
        Assert.Equal(body, Find(enemy).transform.position);
    }

    [Fact]
    public void ShootersFireThroughTheirAnimationEventsAndAHitStopsTheShot()
    {
        Play(0, 4);
        Run("press F", "wait 2");
        Assert.True(Active("Gun4"));
        // Forcing the hit state with Animator.Play stands in for a hit and must hide Enemy4's gun
        // within 0.1 s.
        Find("Enemy4").GetComponent<Animator>().Play("hit");
        Run("wait 0.1");
        Assert.False(Active("Gun4"));
        Assert.Equal("hit", State("Enemy4"));
        Play(0, 1);
        Run("press F", "wait 1");
        Assert.Contains(Engine.objects, o => o.name == "golaEffect1(Clone)");
        Find("Enemy1").GetComponent<Animator>().Play("hit");
        Run("wait 0.5");
        Assert.Equal("hit", State("Enemy1"));
        // Only the shot effect from before the hit exists, so the hit state stopped any further
        // shots.
        Assert.Single(Engine.objects, o => o.name == "golaEffect1(Clone)");
    }

    [Fact]
    public void RobGirlAlternatesFireAndFire2()
    {
        Play(0, 2);
        Run("press F", "wait 3");
        var anim = Find("Enemy2").GetComponent<Animator>();
        Assert.Equal("Fire", anim.state);
        // Forcing idle after a shot makes RobGirl pick the other fire state next, alternating
        // Fire, Fire2, Fire.
        anim.Play("idle");
        Run("wait 0.1");
        Assert.Equal("Fire2", anim.state);
        anim.Play("idle");
        Run("wait 0.1");
        Assert.Equal("Fire", anim.state);
    }

    [Fact]
    public void EnemyIdlesWhenThePlayerIsDead()
    {
        Play(0, 3);
        Run("press F", "wait 3");
        Bar("phealth").fillAmount = 0;
        Run("wait 0.1");
        // Once the player is dead, the chasing enemy goes back to idle.
        Assert.Equal("idle", State("Enemy3"));
    }

    [Fact]
    public void RobGirlHitboxHurtsThePlayer()
    {
        Play(0, 2);
        Run("press F", "wait 4");
        // After 4 s of chasing, Enemy2's Hand2 hitbox has reached the hero, lowering health,
        // playing the hit animation and sounding its audio.
        Assert.True(Bar("phealth").fillAmount < 1);
        Assert.Equal("hit", State("Hero"));
        Assert.True(Find("Hand2").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EnemyShotHurtsThePlayerOnContactOrIsGoneAfterOneSecond()
    {
        Play(0, 1);
        // A shot fired straight at the hero lands within 0.2 s: it is replaced by its hit effect
        // and takes 0.05 to 0.1 off health.
        Run("GirlFireStart", "wait 0.2");
        Assert.DoesNotContain(Engine.objects, o => o.name == "gola1(Clone)");
        Assert.Contains(Engine.objects, o => o.name == "golaHit1(Clone)");
        var health = Bar("phealth").fillAmount;
        Assert.InRange(health, 0.9f, 0.95f);
        // Moved 10 units aside, the hero is missed; the shot still exists at 0.9 s, is gone by 1.1
        // s, and health is unchanged.
        Find("Hero").transform.position += new Vector3(10, 0, 0);
        Run("GirlFireStart", "wait 0.9");
        Assert.Contains(Engine.objects, o => o.name == "gola1(Clone)");
        Run("wait 0.2");
        Assert.DoesNotContain(Engine.objects, o => o.name == "gola1(Clone)");
        Assert.Equal(health, Bar("phealth").fillAmount);
    }

    [Fact]
    public void PlayerShotHurtsTheEnemyAndIsGoneOnAnyContact()
    {
        Play(0, 1);
        // A shot as the hero's particles would send it, 3 units in front, flying forward.
        GameObject Shot(float x)
        {
            // The shot needs a Collider so contacts register, and a hitEffect for the movement
            // script to clone on contact.
            var shot = new GameObject("shot");
            shot.AddComponent<Collider>();
            shot.AddComponent<LarkiKagolaMovement>().hitEffect = new GameObject("effect");
            shot.transform.position = Find("Hero").transform.position + new Vector3(x, 0, 3);
            return shot;
        }
        // A shot straight ahead reaches the enemy within 0.2 s: it is destroyed, about 0.1 is
        // taken off health and a clone of the effect is spawned.
        var first = Shot(0);
        Run("wait 0.2");
        Assert.DoesNotContain(first, Engine.objects);
        Assert.InRange(Bar("enemyhealth").fillAmount, 0.89f, 0.91f);
        Assert.Equal("hit", State("Enemy1"));
        Assert.Contains(Engine.objects, o => o.name == "effect(Clone)");
        // A wall at x 5, z 9 lies in the path of the second shot, which is offset 5 in x; it stops
        // the shot before the enemy, so health stays where it was.
        new GameObject("wall").AddComponent<Collider>().transform.position = Find("Hero").transform.position + new Vector3(5, 0, 9);
        var second = Shot(5);
        Run("wait 0.1");
        Assert.DoesNotContain(second, Engine.objects);
        Assert.InRange(Bar("enemyhealth").fillAmount, 0.89f, 0.91f);
    }

    [Fact]
    public void MusicSwitchesOnceToTheEnemyClip()
    {
        Play(0, 1);
        var audio = Find("Camera").GetComponent<AudioSource>();
        Run("press F", "wait 0.1");
        // The first press switches the camera music to the enemy clip; clearing the clip and
        // pressing again leaves it null, so the switch happens only once.
        Assert.Equal("enemy", audio.clip.name);
        Assert.True(audio.isPlaying);
        audio.clip = null;
        Run("press F");
        Assert.Null(audio.clip);
    }

    [Fact]
    public void CityWheelsDisplayAndWalkers()
    {
        Play(0, 1);
        var wheel = Find("Wheel").transform;
        var display = Find("Display").transform;
        // The wheel's rotated up axis and the display's forward are captured before and after 0.1
        // s to prove both keep turning.
        var (spin, turn) = (wheel.rotation * new Vector3(0, 1, 0), display.forward);
        Run("wait 0.1");
        Assert.NotEqual(spin, wheel.rotation * new Vector3(0, 1, 0));
        Assert.NotEqual(turn, display.forward);
        // stopWheelRotation freezes the wheels; it is static, which is why the constructor clears
        // it.
        TrafficController.stopWheelRotation = true;
        spin = wheel.rotation * new Vector3(0, 1, 0);
        Run("wait 0.1");
        Assert.Equal(spin, wheel.rotation * new Vector3(0, 1, 0));
        Assert.Equal("Walk", State("RunningCowBoy"));
        // Reaching the first path's end starts the Civilian walking at spline speed 3, and the
        // cowboy's end stops him in idle with his spline controller disabled.
        Run("OnEndReachedFunction", "CowBoyPathEndReached");
        Assert.Equal("Walk", State("Civilian"));
        Assert.Equal(3, Find("Civilian").GetComponent<SplineController>().Speed);
        Assert.Equal("idle", State("RunningCowBoy"));
        Assert.False(Find("RunningCowBoy").GetComponent<SplineController>().enabled);
    }

    [Fact]
    public void CameraKeepsItsOffsetEasedOrAtOnce()
    {
        Play(0, 1);
        var camera = Find("Camera").transform;
        var player = Find("Hero").transform;
        // The start offset is the camera's target relative to the hero: 0.1 s after a 10 unit move
        // it lags by 1 to 9 units, and after 3 s it is within 0.01.
        var offset = camera.position - player.position;
        player.position += new Vector3(10, 0, 0);
        Run("wait 0.1");
        Assert.InRange((camera.position - player.position - offset).magnitude, 1, 9);
        Run("wait 3");
        Assert.InRange((camera.position - player.position - offset).magnitude, 0, 0.01f);
        Run("FlyFunction");
        // Unparenting the camera during flight shows that it follows at once without smoothing,
        // not just through being a child of the hero.
        camera.parent = null;
        player.position += new Vector3(10, 0, 0);
        Run("wait 0.1");
        Assert.InRange((camera.position - player.position - offset).magnitude, 0, 0.01f);
    }
}
