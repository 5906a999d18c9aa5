// Builds SampleScene as the Unity editor would load it: its objects, their components and every public
// field. Art is a blank placeholder: nothing is drawn. Script holders are tagged GameController.
using UnityEngine;
using UnityEngine.UI;

public static class SampleScene
{
    public static void Build()
    {
        new GameObject("background").AddComponent<BGScroll>();
        var scenes = new GameObject[4];
        for (int i = 0; i < 4; i++) scenes[i] = Hidden(new GameObject("background " + (i + 1)));
        var music = new GameObject("music") { tag = "Finish" }.AddComponent<AudioSource>();
        music.Play();

        var menu = Script<MenuControl>();
        menu.maxScoreTX = Label("menu", true);
        menu.mainMenuPanel = menu.maxScoreTX.gameObject;
        menu.infoPanel = Hidden(new GameObject("info"));
        menu.settings = new GameObject("settings");
        menu.musicControl = new GameObject("music control");
        menu.musicOnButton = new GameObject("music on button");
        menu.musicOffButton = Hidden(new GameObject("music off button"));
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
            var plane = new GameObject("plane " + (i + 1), true);
            plane.AddComponent<Rigidbody2D>().gravityScale = 0;
            plane.AddComponent<CircleCollider2D>().isTrigger = true;
            plane.AddComponent<Player>();
            menu.planesPreFab[i] = plane;
        }

        var sound = Script<SoundControl>();
        sound.gameObject.AddComponent<AudioSource>();
        sound.slide = Clip("slide");
        sound.click = Clip("click");
        sound.jump = Clip("jump");
        sound.hit = Clip("hit");
        sound.hit2 = Clip("hit2");
        sound.go = Clip("go");
        var rocks = Script<Rocks>();
        rocks.aRockUp = Scrolling("rock row A up", 10);
        rocks.aRockDown = Scrolling("rock row A down", 15);
        rocks.bRockUp = Scrolling("rock row B up", 12);
        rocks.bRockDown = Scrolling("rock row B down", 17);
        var leaderboard = Script<Leaderboard>();
        leaderboard.connectionFailed = Hidden(new GameObject("connection failed"));
        leaderboard.loading = Hidden(new GameObject("loading"));
    }

    static T Script<T>() where T : Component, new() =>
        new GameObject(typeof(T).Name) { tag = "GameController" }.AddComponent<T>();

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, bool active)
    {
        var text = new GameObject(name).AddComponent<Text>();
        text.gameObject.SetActive(active);
        return text;
    }

    // A prefab that scrolls with the background from (x, 0).
    static GameObject Scrolling(string name, float x)
    {
        var prefab = new GameObject(name, true);
        prefab.transform.position = new Vector2(x, 0);
        prefab.AddComponent<BGScroll>();
        return prefab;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };
}
