using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part: builds the game's scenes from its scripts when the stand-in reports a scene
/// load, as Unity's player loads them from the build. Sprites and clips are blank placeholders.
/// </summary>
public static class Scenes
{
    public static InputActionAsset actions;
    public static GameState gameState;
    public static HighScoreS0 highScore;
    public static GlobalSettings globalSettings;
    public static string serverAddress;

    /// <summary>
    /// Loads the assets shared by the scenes and builds each scene the game loads from now on.
    /// </summary>
    public static void Load(string address, bool online)
    {
        Host.DefineLayer(8, "Piste");
        Host.DefineLayer(9, "Empty Space");
        actions = InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Controls.inputactions")));
        gameState = ScriptableObject.CreateInstance<GameState>();
        highScore = ScriptableObject.CreateInstance<HighScoreS0>();
        globalSettings = ScriptableObject.CreateInstance<GlobalSettings>();
        globalSettings.onlineHighScoreActive = online;
        serverAddress = address;
        Host.SceneLoaded += Build;
    }

    public static void Build(string scene)
    {
        if (scene == "Start Screen") { StartScreen(); }
        if (scene == "Level1") { Level1(); }
    }

    /// <summary>
    /// An inactive object with the components; Activate sends their Awake and OnEnable.
    /// </summary>
    static GameObject Make(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        foreach (Type type in components) { go.AddComponent(type); }
        return go;
    }

    static T Get<T>(GameObject go)
    {
        return go.GetComponent<T>();
    }

    static void Activate(params GameObject[] objects)
    {
        foreach (GameObject go in objects) { go.SetActive(true); }
    }

    static AudioClip Clip(string name)
    {
        return AudioClip.Create(name, 44100, 1, 44100, false);
    }

    static GameObject State(GameState.State state)
    {
        GameObject go = Make("Game State", typeof(SetGameState));
        Get<SetGameState>(go).newState = state;
        return go;
    }

    public static void StartScreen()
    {
        GameObject leaderboard = Make("Leaderboard", typeof(TextMeshProUGUI), typeof(ScoreboardFetcher));
        ScoreboardFetcher fetcher = Get<ScoreboardFetcher>(leaderboard);
        fetcher.tmPro = Get<TextMeshProUGUI>(leaderboard);
        fetcher.globalSettings = globalSettings;
        fetcher.jsonBinAddress = serverAddress;
        GameObject menu = Make("Menu", typeof(MenuPlayerInput));
        Get<MenuPlayerInput>(menu).inputActionAsset = actions;
        Get<MenuPlayerInput>(menu).scoreboardFetcher = fetcher;
        GameObject music = Make("Music", typeof(AudioSource), typeof(MusicBehaviour));
        music.tag = "Music";
        MusicBehaviour musicBehaviour = Get<MusicBehaviour>(music);
        musicBehaviour.audioSource = Get<AudioSource>(music);
        musicBehaviour.musics = new[] { Clip("Track 1"), Clip("Track 2") };
        musicBehaviour.globalSettings = globalSettings;
        musicBehaviour.reducedVolumeOnStartScreen = true;
        Activate(State(GameState.State.START_SCREEN), leaderboard, menu, music);
    }

    public static void Level1()
    {
        GameObject piste = Make("Piste", typeof(BoxCollider2D));
        piste.layer = LayerMask.NameToLayer("Piste");
        piste.tag = "groundTag";

        GameObject projectile = Host.Prefab("Dildo");
        projectile.tag = "Projectile";
        projectile.AddComponent<Rigidbody2D>();
        projectile.AddComponent<CircleCollider2D>();
        projectile.AddComponent<SpriteRenderer>();
        projectile.AddComponent<DildoBehaviour>();
        GameObject icon = Host.Prefab("Ammo Icon");
        icon.AddComponent<Image>();
        icon.AddComponent<IconMovment>();

        GameObject player = Make("Player", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(CharacterMovement), typeof(StorageBag));
        player.tag = "PlayerTag";
        GameObject ammoHud = Make("Ammo HUD", typeof(ArrangeAmmoIcons));
        GameObject projectiles = Make("Projectiles");
        CharacterMovement movement = Get<CharacterMovement>(player);
        StorageBag bag = Get<StorageBag>(player);
        movement.animator = Get<Animator>(player);
        movement.inputActionAsset = actions;
        movement.dildoPrefab = projectile;
        movement.projectileParent = projectiles.transform;
        movement.projectileOffset = new Vector3(1, 1, 0);
        movement.rb = Get<Rigidbody2D>(player);
        movement.storageBag = bag;
        movement.arrangeAmmoIcons = Get<ArrangeAmmoIcons>(ammoHud);
        movement.audioSource = Get<AudioSource>(player);
        movement.audioSource.clip = Clip("Throw");
        bag.characterMovement = movement;
        bag.iconHUDTransform = ammoHud.transform;
        bag.arrangeAmmoIcons = Get<ArrangeAmmoIcons>(ammoHud);
        bag.dildoIcon = icon;
        Get<ArrangeAmmoIcons>(ammoHud).storageBag = bag;
        ammoHud.transform.position = new Vector3(-8, 4, 0);

        GameObject timer = Make("Timer TMP", typeof(TextMeshProUGUI), typeof(LetterFlasher), typeof(StopWatch));
        StopWatch stopWatch = Get<StopWatch>(timer);
        stopWatch.inputActionAsset = actions;
        stopWatch.letterFlasher = Get<LetterFlasher>(timer);
        stopWatch.characterMovement = movement;

        GameObject clonks = Make("ClonkParent", typeof(ClonkCount));
        GameObject clonkHud = Make("Clonk HUD", typeof(TextMeshProUGUI), typeof(Animator), typeof(ClonkScoreForHUD));
        ClonkScoreForHUD clonkScore = Get<ClonkScoreForHUD>(clonkHud);
        clonkScore.hudScore = Get<TextMeshProUGUI>(clonkHud);
        clonkScore.amBell = clonkScore.amCount = Get<Animator>(clonkHud);

        GameObject collectible = Make("Collectible", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(InputSpriteManager));
        collectible.tag = "Dildo Collectible";
        Get<CircleCollider2D>(collectible).isTrigger = true;
        Get<InputSpriteManager>(collectible).collectibleSprites = new List<Sprite> { new Sprite { name = "Banana" }, new Sprite { name = "Carrot" } };
        collectible.transform.position = new Vector3(5, 0, 0);

        GameObject bonus = Host.Prefab("Bonus Seconds");
        bonus.AddComponent<SelfDestruction>();
        GameObject skier = Host.Prefab("Skier");
        skier.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        skier.AddComponent<BoxCollider2D>();
        skier.AddComponent<AudioSource>().clip = Clip("Clonk");
        SkierHit skierHit = skier.AddComponent<SkierHit>();
        skierHit.BellAnimation = skier.AddComponent<Animator>();
        skierHit.bonusSecGameObject = bonus;
        GameObject helmet = Host.Prefab("Helmet");
        helmet.transform.SetParent(skier.transform);
        helmet.AddComponent<CircleCollider2D>();
        helmet.AddComponent<HelmetTrigger>();

        GameObject finish = Make("Ziel", typeof(BoxCollider2D), typeof(ZielBehaviour));
        Get<BoxCollider2D>(finish).isTrigger = true;
        finish.transform.position = new Vector3(60, 0, 0);

        GameObject table = Make("High Score", typeof(TextMeshProUGUI), typeof(HighScoreFileSaver), typeof(HighScoreFromFileLoader), typeof(HighScoreTMPManager));
        HighScoreFileSaver saver = Get<HighScoreFileSaver>(table);
        saver.highScore = highScore;
        saver.fileName = "highscore.json";
        Get<HighScoreFromFileLoader>(table).highScore = highScore;
        Get<HighScoreFromFileLoader>(table).fileSaver = saver;
        Get<HighScoreTMPManager>(table).highScore = highScore;
        Get<HighScoreTMPManager>(table).textMeshProUGUI = Get<TextMeshProUGUI>(table);
        GameObject online = Make("Online Scores", typeof(GMScoreboard), typeof(ScoreToInternet));
        Get<GMScoreboard>(online).gMScoreBoardID = "ski";
        Get<GMScoreboard>(online).gMScoreBoardAddress = serverAddress;
        Get<ScoreToInternet>(online).jsonBinAddress = serverAddress;

        GameObject entry = Make("Name Entry", typeof(Canvas), typeof(AudioSource), typeof(EntryTextEditor));
        EntryTextEditor editor = Get<EntryTextEditor>(entry);
        TextMeshProUGUI[] letters = new TextMeshProUGUI[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject letter = Make("Letter " + i, typeof(TextMeshProUGUI), typeof(LetterFlasher));
            letter.transform.SetParent(entry.transform);
            letter.SetActive(true);
            letters[i] = Get<TextMeshProUGUI>(letter);
            Get<LetterFlasher>(letter).flashyColor = Color.red;
        }
        editor.textMesh0 = letters[0];
        editor.textMesh1 = letters[1];
        editor.textMesh2 = letters[2];
        editor.textMesh3 = letters[3];
        editor.textMesh4 = letters[4];
        editor.textMesh5 = letters[5];
        editor.textMesh6 = letters[6];
        editor.inputActionAsset = actions;
        editor.clonkScoreForHUD = clonkScore;
        editor.highScore = highScore;
        editor.highScoreFileSaver = saver;
        editor.highScoreTMPManager = Get<HighScoreTMPManager>(table);
        editor.scrollAudioSource = editor.confirmLetterAudioSource = editor.confirmNameAudioSource = Get<AudioSource>(entry);
        editor.entryTextCanvas = Get<Canvas>(entry);
        editor.gs = gameState;
        editor.stopWatch = stopWatch;
        editor.setScoreInGmScoreboard = globalSettings.onlineHighScoreActive;
        editor.gmScoreboard = Get<GMScoreboard>(online);
        editor.globalSettings = globalSettings;
        editor.scoreToInternet = Get<ScoreToInternet>(online);

        Activate(State(GameState.State.LEVEL1), piste, player, ammoHud, projectiles, timer, clonks, clonkHud, collectible, finish, table, online, entry);
        Object.Instantiate(skier, new Vector3(20, 0, 0), Quaternion.identity).name = "Skier 1";
        Object.Instantiate(skier, new Vector3(40, 0, 0), Quaternion.identity).name = "Skier 2";
        Host.Touch(Get<BoxCollider2D>(player), Get<BoxCollider2D>(piste));
    }
}
