// SampleScene as the editor builds it, every public field set; script holders are tagged GameController.
using UnityEngine;
using UnityEngine.UI;

public static class SampleScene
{
    /// <summary>
    /// Runs inside Engine.Frame, so each non-prefab GameObject joins Engine.scene as it is made,
    /// and AddComponent sends Awake at once. Each script's Awake therefore sees none of the fields
    /// set below, while Start runs after Build returns, in the same frame.
    /// </summary>
    public static void Build()
    {
        new GameObject("background").AddComponent<BGScroll>();
        var scenes = new GameObject[4];
        for (int i = 0; i < 4; i++) scenes[i] = Obj("background " + (i + 1), false);
        // Tagged Finish rather than GameController, so the screen summary lists it with its play
        // state; it starts playing here.
        new GameObject("music") { tag = "Finish" }.AddComponent<AudioSource>().Play();

        var menu = Script<MenuControl>();
        menu.maxScoreTX = Label("menu", true);
        // The menu label's object is also the main menu panel, so showing or hiding one does both;
        // the score label is shared the same way below.
        menu.mainMenuPanel = menu.maxScoreTX.gameObject;
        menu.infoPanel = Obj("info", false);
        menu.settings = new GameObject("settings");
        menu.musicControl = new GameObject("music control");
        menu.musicOnButton = new GameObject("music on button");
        menu.musicOffButton = Obj("music off button", false);
        var game = Script<GameControl>();
        game.scenes = scenes;
        game.scoreText = Label("score", false);
        game.scoreTX = menu.currentScoreText = game.scoreText.gameObject;
        game.goScoreTX = Label("result", false);
        game.goPanel = game.goScoreTX.gameObject;
        game.goNewScoreTX = Label("new best", false);
        game.newScorePanel = game.goNewScoreTX.gameObject;
        game.cvs = Script<Canvas>();
        game.flagPreFab = Scrolling("flag", 16);
        menu.planesPreFab = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The planes, the flag and the rock rows are prefabs: they stay out of the scene and
            // get no Awake, Start or physics until they are instantiated.
            var plane = new GameObject("plane " + (i + 1), true);
            plane.AddComponent<Rigidbody2D>().gravityScale = 0;
            // With a trigger collider, Engine.Collide ignores the plane until something sets
            // isTrigger to false.
            plane.AddComponent<CircleCollider2D>().isTrigger = true;
            plane.AddComponent<Player>();
            menu.planesPreFab[i] = plane;
        }

        var sound = Script<SoundControl>();
        sound.gameObject.AddComponent<AudioSource>();
        // Gives each public AudioClip field a clip named after the field, because
        // SoundControl.PlaySound looks clips up by name, for example jump.
        foreach (var clip in typeof(SoundControl).GetFields())
            if (clip.FieldType == typeof(AudioClip)) clip.SetValue(sound, new AudioClip { name = clip.Name });
        var rocks = Script<Rocks>();
        rocks.aRockUp = Scrolling("rock row A up", 10);
        rocks.aRockDown = Scrolling("rock row A down", 15);
        rocks.bRockUp = Scrolling("rock row B up", 12);
        rocks.bRockDown = Scrolling("rock row B down", 17);
        var leaderboard = Script<Leaderboard>();
        leaderboard.connectionFailed = Obj("connection failed", false);
        leaderboard.loading = Obj("loading", false);
    }

    /// <summary>
    /// Tagged GameController, so the screen summary leaves script holders out; each holder is named
    /// after its type.
    /// </summary>
    static T Script<T>() where T : Component, new() =>
        new GameObject(typeof(T).Name) { tag = "GameController" }.AddComponent<T>();

    static GameObject Obj(string name, bool active)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, bool active) => Obj(name, active).AddComponent<Text>();

    // A prefab that scrolls with the background from (x, 0).
    static GameObject Scrolling(string name, float x)
    {
        var prefab = new GameObject(name, true);
        prefab.transform.position = new Vector2(x, 0);
        prefab.AddComponent<BGScroll>();
        return prefab;
    }
}
