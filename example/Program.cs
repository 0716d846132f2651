// The start: does the engine's part. It builds the game's three scenes in code, in their plainest form
// (blank placeholders for art and sound), loads MAINMENU and runs frames on typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Main()
    {
        Open();
        // The loop ends at end of input or once Application.Quit sets Engine.quit; the flag is
        // checked before each read, so the command that quits is the last one run.
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>
    /// Runs before Main's first statement, so all three builds are registered before Open; Register
    /// appends, so Application.loadedLevel and LoadLevel number them in this order: MAINMENU 0,
    /// cutScene 1, GamePlay 2.
    /// </summary>
    static Scenes()
    {
        Engine.Register("MAINMENU", MainMenu);
        // The cut-scene goes on to the gameplay scene when it ends.
        Engine.Register("cutScene", () => SceneManager.LoadScene("GamePlay"));
        Engine.Register("GamePlay", GamePlay);
    }

    // Loads the menu and runs its first frame, as the engine does before a player can tap.
    public static void Open()
    {
        Engine.Load("MAINMENU");
        Engine.Frame();
    }

    /// <summary>
    /// Runs one typed command: NAME [N], press|hold|release KEY, wait SECONDS or show NAME.
    /// </summary>
    public static void Run(string line)
    {
        // Empty entries are dropped, so runs of spaces add no words; a blank line gives no words
        // and ends at the last branch.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] is "press" or "hold" or "release" && Enum.TryParse(words[1], out KeyCode key))
        {
            if (words[0] == "release") Input.held.Remove(key);
            else if (Input.held.Add(key)) Input.down.Add(key);
            // hold and release only change the sets and run no frame; press runs exactly one frame
            // with the key both down and held, then lifts it. A key already held is not put in
            // down again, and Frame clears down, so "hold F" then "wait 1" gives GetKeyDown on the
            // first of 60 frames and GetKey on all of them.
            if (words[0] != "press") return;
            Engine.Frame();
            Input.held.Remove(key);
        }
        else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // Counts frames, not game time: wait 0.5 runs 30 frames, wait 0.001 runs none, and at
            // Time.timeScale 0.5 a wait 1 moves Time.time on by only half a second.
            for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame();
        }
        else if (words.Length == 2 && words[0] == "show"
            && Engine.objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == words[1]) is GameObject shown)
        {
            // OrderBy is stable and false sorts first, so an active object wins over an inactive
            // one of the same name, and among equals the one made first; an unknown name falls
            // through to the later branches.
            Console.WriteLine(Show(shown));
        }
        else if ((words.Length == 1 || words.Length == 2 && int.TryParse(words[1], out _))
            && Tap(words[0], words.Skip(1).Select(w => (object)int.Parse(w)).ToArray()))
        {
            // Reached only after Tap ran a method; int.Parse in the condition can't fail because
            // TryParse passed first. A LoadScene from the tap is applied at the end of the next
            // frame, and the extra frame gives the new scene's scripts their Start; names compare
            // by value, so reloading the current scene runs no extra frame.
            var scene = Engine.scene;
            Engine.Frame();
            // A scene it loads runs its first frame too.
            if (Engine.scene != scene) Engine.Frame();
        }
        else
        {
            Console.WriteLine("? " + line + ": not a command here (NAME [N], press|hold|release F|P|K, wait SECONDS, show NAME)");
        }
    }

    // A tap on a button, or the plug-in's call: the public method of the first active script that has it.
    static bool Tap(string name, object[] args)
    {
        // Searched in object creation order, then component order, over active and enabled scripts
        // only; DeclaredOnly leaves out inherited members such as Invoke or print, and a method
        // matches only with exactly as many parameters as given, 0 or 1.
        foreach (var script in Engine.Active<MonoBehaviour>())
        {
            var method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null || method.GetParameters().Length != args.Length) continue;
            method.Invoke(script, args);
            return true;
        }
        return false;
    }

    static string Show(GameObject o) => o.name + (o.activeInHierarchy ? " active " : " inactive ") + o.transform.position
        + (o.GetComponent<Animator>() is Animator a ? " anim " + a.state : "")
        + (o.GetComponent<Image>() is Image i ? " fill " + i.fillAmount.ToString("F3", CultureInfo.InvariantCulture) : "")
        + (o.GetComponent<Button>() is Button b ? " interactable " + b.interactable : "")
        + (o.GetComponent<Text>() is Text t ? " text \"" + t.text + "\"" : "");

    /// <summary>
    /// The object starts at the world origin and the parent setter keeps its world place, so a
    /// child made under a moved parent stays at the origin until Place moves it; an inactive object
    /// also hides its children from Find and the frame loop.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static GameObject Place(GameObject o, float x, float z)
    {
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    static T Add<T>(GameObject o, float radius = 0.5f) where T : Component, new()
    {
        var c = o.AddComponent<T>();
        if (c is Collider collider) collider.radius = radius;
        return c;
    }

    /// <summary>
    /// Load runs Awake only after this whole method returns, so the handler's Awake already sees
    /// every field set and component added here.
    /// </summary>
    static void MainMenu()
    {
        var menu = Add<MainMenuHandler>(Make("MainMenu"));
        Add<AudioSource>(menu.gameObject);
        menu.PlayerSelection = Make("PlayerSelection", active: false);
        menu.LevelSelection = Make("LevelSelection", active: false);
        menu.LoadingPanel = Make("LoadingPanel", active: false);
        menu.exitPanel = Make("exitPanel", active: false);
        menu.LevelButtons = Enumerable.Range(1, 10).Select(i => Add<Button>(Make("Level" + i, menu.LevelSelection))).ToArray();
        menu.GirlButton = Add<Button>(Make("GirlButton", menu.PlayerSelection));
        foreach (var button in menu.LevelButtons.Append(menu.GirlButton)) button.interactable = false;
        menu.lockbutton = Make("lockbutton", menu.PlayerSelection);
        menu.circle = Make("circle", menu.PlayerSelection);
        menu.unlocktext = Make("unlocktext", menu.PlayerSelection, false);
        Add<CanvasRenderer>(menu.unlocktext);
    }

    static void GamePlay()
    {
        // Made first, so its Awake, Start and Update run ahead of every other script in each
        // frame, and Tap finds its methods first.
        var game = Add<MainManger>(Make("MainManger"));
        var camera = Place(Make("Camera"), 0, -10);
        Add<TPCamera>(camera);
        Add<AudioSource>(camera);
        var sound = Add<SoundController>(camera);
        sound.camera = camera;
        sound.enemySound = new AudioClip { name = "enemy" };

        var enemyHealth = Add<EnemyHealthHandler>(Make("enemyhealth"));
        Add<Image>(enemyHealth.gameObject);
        enemyHealth.LevelCompleted = Make("LevelCompleted", active: false);
        enemyHealth.CongratulationPanel = Make("CongratulationPanel", active: false);
        var playerHealth = Add<PlayerHealthHandler>(Make("phealth"));
        Add<Image>(playerHealth.gameObject);
        playerHealth.FailedPanel = Make("FailedPanel", active: false);
        playerHealth.MobileControls = Make("MobileControls");

        var controls = Add<PlayerAnimationHandler>(Make("PlayerControls"));
        controls.hitParticles = Make("hitParticles", active: false);
        controls.EnemyHealthObject = enemyHealth.gameObject;
        controls.StaminaImage = Add<Image>(Make("stamina"));
        controls.myCamera = camera;

        // Index 0 is Hero, 1 is Girl. Both are built inactive and FindGameObjectWithTag skips
        // inactive objects, so TPCamera's Start finds a player only if one was switched on before
        // the camera's Start runs.
        game.Players = new[] { "Hero", "Girl" }.Select(Player).ToArray();
        game.HeroMissionPanels = Enumerable.Range(1, 10).Select(i => MissionPanel("HeroMission" + i)).ToArray();
        game.GirlMissionPanels = Enumerable.Range(1, 10).Select(i => MissionPanel("GirlMission" + i)).ToArray();
        // PlayerPosition i stands at x = 20 * i: Position1 at (20, 0, 0), Position10 at (200, 0,
        // 0).
        game.PlayerPositions = Enumerable.Range(1, 10).Select(i => Place(Make("PlayerPosition" + i), 20 * i, 0).transform).ToArray();
        game.MissionObjects = Enumerable.Range(1, 10).Select(i => Mission(i, game.PlayerPositions[i - 1].position)).ToArray();
        game.enemySprites = Enumerable.Range(1, 10).Select(i => new Sprite { name = "enemy" + i }).ToArray();
        game.enemyImage = Add<Image>(Make("EnemyImage"));
        game.PausePanel = Make("PausePanel", active: false);

        Add<WheelRotation>(Make("Wheel"));
        Add<deadVillianVideoScript>(Make("Display"));
        Add<civilaian1>(Walker("Civilian"));
        Add<cowBoyRunningHandler>(Walker("RunningCowBoy"));
    }

    static GameObject Walker(string name)
    {
        var walker = Make(name);
        Add<Animator>(walker);
        Add<SplineController>(walker);
        return walker;
    }

    static GameObject Player(string name)
    {
        var player = Make(name, active: false, tag: "Player");
        Add<Animator>(player);
        Add<Rigidbody>(player);
        Add<Collider>(player, 1);
        var emitter = Make(name + "RayEmitter", player, tag: "RayEmitter");
        Add<LineRenderer>(Make(name + "Beam", emitter, false));
        // Made while the player is still at the origin, so the fist keeps a local offset of 1.5
        // and moves with the player; with radii 1 and 0.5 the spheres are exactly 1.5 apart, which
        // the overlap test (distance below the sum) doesn't count, so fist and body never touch.
        var fist = Place(Make(name + "Fist", player), 1.5f, 0);
        Add<Collider>(fist);
        Add<PunchScript>(fist);
        Add<AudioSource>(fist);
        return player;
    }

    static GameObject MissionPanel(string name)
    {
        var panel = Make(name, active: false);
        var typer = Add<PlayingText>(panel);
        typer.message = new[] { "Defeat the enemy" };
        typer.myText = Add<Text>(Make(name + "Text", panel));
        return panel;
    }

    // Each level holds one enemy, in turn of the four kinds, facing the player within the laser's reach.
    static GameObject Mission(int level, Vector3 player)
    {
        var mission = Make("Mission" + level, active: false);
        // Enemy i stands 15 further in z than PlayerPosition i: level 3 puts it at (60, 0, 15).
        var enemy = Place(Make("Enemy" + level, mission, tag: "Enemy"), player.x, player.z + 15);
        var anim = Add<Animator>(enemy);
        Add<NavMeshAgent>(enemy).stoppingDistance = 2;
        Add<CapsuleCollider>(enemy, 1);
        Add<Rigidbody>(enemy);
        // Kinds by level: 1, 5, 9 GirlVillianHandler; 2, 6, 10 RobGirlHandler; 3, 7 cowBoyHandler;
        // 4, 8 OneEyeRoboHandler.
        switch (level % 4)
        {
            case 1:
                var girl = Add<GirlVillianHandler>(enemy);
                girl.gola = Make("gola" + level, active: false);
                Add<Collider>(girl.gola);
                Add<golaMovement>(girl.gola).golahitEffect = Make("golaHit" + level, active: false);
                girl.effect = Make("golaEffect" + level, active: false);
                // Placed 1.6 beyond the enemy, away from the player; the final LookAt turns the
                // enemy 180 degrees, which swings this spawn to z + 13.4, 1.6 towards the player.
                girl.golaSpawn = Place(Make("golaSpawn" + level, enemy), player.x, player.z + 16.6f).transform;
                anim.events["Fire"] = "GirlFireStart";
                break;
            case 2:
                Add<RobGirlHandler>(enemy);
                // After the same 180-degree turn the hand ends at (x - 1, z + 14), a unit in front
                // of the enemy and a unit to the side.
                var hand = Place(Make("Hand" + level, enemy), player.x + 1, player.z + 16);
                Add<Collider>(hand);
                Add<RobGirlAttack>(hand);
                Add<AudioSource>(hand);
                break;
            case 3:
                Add<cowBoyHandler>(enemy);
                break;
            default:
                Add<OneEyeRoboHandler>(enemy).gun = Make("Gun" + level, enemy, false);
                anim.events["Fire"] = "RoboFireStart";
                break;
        }
        // Turned last, so its spawn point and hand turn with it towards the player.
        enemy.transform.LookAt(player);
        // Returned inactive, so the enemy and its children take no part in frames until the
        // mission object is switched on.
        return mission;
    }
}
