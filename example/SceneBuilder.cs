/*
 * Builds each scene's objects the way loading that scene would. Each builder first calls
 * SceneManager.LoadScene, which drops every object not kept by DontDestroyOnLoad. It then creates
 * GameObjects, whose AddComponent runs Awake at once, and fills the scripts' fields, setting
 * private serialized ones by reflection. Start does not run here; the caller's Engine.Frame runs
 * it, so every field set here is in place before Start but after Awake. The static fields hold the
 * newest build, and the view helpers (CarView, Lamps, Mixer, TrackChangeControl) read the results
 * back as text or values.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the objects each scene would hold, filled as the engine fills them from the scene; the art is blank.
public static class SceneBuilder
{
    public static CarSelection cars;
    public static LevelSelection levelSelection;
    public static Setting setting;
    public static Slider sfxSlider, musicSlider;
    public static AudioMixer audioMixer, trainAudioMixer;
    public static TrainSound trainSound;
    public static GameObject[] trainCars, trackPieces;
    public static GameObject leftTrack, rightTrack, otherLeftTrack;
    public static TrackChanger trackChanger;
    public static redLight signal;

    /// <summary>
    /// A null parent leaves the object at the root, since SetParent with null adds it to no child
    /// list.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        return gameObject;
    }

    /// <summary>
    /// Sets a private instance field by name, as the Inspector would; a misspelt name makes
    /// GetField return null and SetValue then throws NullReferenceException.
    /// </summary>
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// One blank asset per name; the names are what the view strings print, such as the car sprite
    /// names in CarView.
    /// </summary>
    static T[] Assets<T>(params string[] names) where T : UnityEngine.Object, new() =>
        names.Select(n => new T { name = n }).ToArray();

    public static void Splash()
    {
        SceneManager.LoadScene("Splash");
        // Made before the Splash object, so the loading screen's Awake has run before the Splash
        // component exists.
        Make("LoadingScreen").AddComponent<LoadingScreen>();
        var splash = Make("Splash").AddComponent<Splash>();
        // Assigned after Splash's Awake has already run, so the loader is only available to the
        // script from Start on.
        splash.loader = splash.gameObject.AddComponent<bl_SceneLoader>();
    }

    public static void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
        // Prev and Next are only reached through GameObject.Find in Interactable, so their names
        // must stay unique and the objects active.
        Make("Prev").AddComponent<Button>();
        Make("Next").AddComponent<Button>();
        cars = Make("CarSelection").AddComponent<CarSelection>();
        cars.performanceImage = Make("performanceImage");
        // Three Text rows under performanceImage; Stat reads them by child index 0 to 2, shown in
        // the tests as, for example, "1000 / ELECTRIC / Narrow Gauge".
        for (int row = 0; row < 3; row++) Make("stat", cars.performanceImage).AddComponent<Text>();
        cars.MainPlayer = Make("MainPlayer").AddComponent<Image>();
        cars.playerList = Assets<Sprite>("car1", "car2", "car3", "car4", "car5");
        cars.lockIcon = new[] { Make("lockIcon").AddComponent<Image>() };
        cars.buy = Make("Buy").AddComponent<Button>();
        cars.garage = Make("Garage").AddComponent<Button>();
        // The text sits under a "cost" holder; CarView prints the price only while that parent is
        // active and "hidden" otherwise, and reads BuyText's parent in the same way.
        cars.CostText = new[] { Make("costText", Make("cost")) };
        cars.CostText[0].AddComponent<Text>();
        cars.BuyText = new[] { Make("buyText", Make("buy")) };
        cars.storePanel = Make("storePanel");
        cars.TotalCoin = Make("coins").AddComponent<Text>();
        // The private car count is matched to the five sprites in playerList.
        Serialize(cars, "totalCars", 5);

        levelSelection = Make("LevelSelection").AddComponent<LevelSelection>();
        // The level panel starts hidden; LevelSelection.ResetGame shows its first child, which the
        // Drive test checks.
        Make("levelPanel", levelSelection.gameObject).SetActive(false);

        setting = Make("Setting").AddComponent<Setting>();
        // The assignment stores the same slider in the static field and in Setting's private
        // field, so the caller moves the slider that the script reads.
        Serialize(setting, "sfx", sfxSlider = Make("sfx").AddComponent<Slider>());
        Serialize(setting, "_bgMusic", musicSlider = Make("bgMusic").AddComponent<Slider>());
        // Two mixers: the tests expect FX and bgMusic on the first and TrainAudio on the second.
        Serialize(setting, "_audioMixer", audioMixer = new AudioMixer());
        Serialize(setting, "_TrainAudioMixer", trainAudioMixer = new AudioMixer());
    }

    public static void Level()
    {
        SceneManager.LoadScene("Level");
        var train = Make("Train");
        trainSound = Make("TrainSound", train).AddComponent<TrainSound>();
        trainSound.snapshots = Assets<AudioMixerSnapshot>(Enum.GetNames<Stoper.trackSoundTypes>());
        var trainMixer = new AudioMixer();
        // All snapshots share one mixer, so its currentSnapshot shows whichever transition ran
        // last.
        foreach (var snapshot in trainSound.snapshots) snapshot.audioMixer = trainMixer;
        trainCars = new[] { Make("car1", train), Make("car2", train) };
        foreach (var car in trainCars) car.AddComponent<removeTag>();
        // Each piece's root carries the Stoper and the returned object is its child "rail", so a
        // car touches the child and the script has to reach the root for the sound type.
        trackPieces = Enum.GetValues<Stoper.trackSoundTypes>().Select(type =>
        {
            var piece = Make("track " + type);
            piece.AddComponent<Stoper>().trackSoundType = type;
            return Make("rail", piece);
        }).ToArray();

        var doubleTrack = Make("doubleTrack");
        leftTrack = Make("left", doubleTrack);
        rightTrack = Make("right", doubleTrack);
        // Same tag as the double track's left track but under a different root, so the tag alone
        // cannot tell the two apart.
        otherLeftTrack = Make("left", Make("siding"));
        leftTrack.tag = otherLeftTrack.tag = "Left_track";
        rightTrack.tag = "Right_track";
        trackChanger = Make("TrackChanger").AddComponent<TrackChanger>();
        trackChanger.doulTrack = doubleTrack;
        // The first child of TrackChanger, which TrackChangeMode shows or hides; it starts active.
        Make("trackChangeControl", trackChanger.gameObject);

        signal = Make("redLight").AddComponent<redLight>();
        signal.lights = new[] { 0, 1, 2, 3 }.Select(n => Make("lamp", signal.gameObject)).ToArray();
        // The renderers start with no material and Lamps dereferences it, so Lamps works only
        // after the script has set one; the tests call Engine.Frame first.
        foreach (var lamp in signal.lights) lamp.AddComponent<Renderer>();
        signal.materialsOn = Assets<Material>("stop on", "red on");
        signal.materialsOff = Assets<Material>("stop off", "red off");
        signal.textures = Assets<Texture>("A", "B", "C");
        signal._material = new Material();
    }

    // A train car's contact with a track piece, delivered as the engine's physics would.
    public static void Touch(GameObject car, GameObject track) =>
        car.SendMessage("OnCollisionEnter", new Collision { gameObject = track });

    public static string OnOff(bool on) => on ? "on" : "off";
    static string Stat(int row) => cars.performanceImage.transform.GetChild(row).GetComponent<Text>().text;
    /// <summary>
    /// GameObject.Find returns the first active object with that name in creation order.
    /// </summary>
    static string Interactable(string button) => OnOff(GameObject.Find(button).GetComponent<Button>().interactable);

    // What the car selection screen shows.
    public static string CarView() =>
        $"car {CarSelection.carNumber} [{cars.MainPlayer.sprite.name}] {Stat(0)} / {Stat(1)} / {Stat(2)}; " +
        $"lock {OnOff(cars.lockIcon[0].enabled)}, price " + (cars.CostText[0].transform.parent.gameObject.activeSelf
            ? cars.CostText[0].GetComponent<Text>().text : "hidden") + $", Buy {OnOff(cars.buy.interactable)}" +
        $" with label {OnOff(cars.BuyText[0].transform.parent.gameObject.activeSelf)}, " +
        $"Garage {OnOff(cars.garage.gameObject.activeSelf)}, Prev {Interactable("Prev")}, Next {Interactable("Next")}, " +
        $"store {OnOff(cars.storePanel.activeSelf)}, coins {cars.TotalCoin.text}";
    public static GameObject TrackChangeControl() => trackChanger.transform.GetChild(0).gameObject;

    /// <summary>
    /// NaN marks a parameter that was never set on that mixer.
    /// </summary>
    public static float Mixer(AudioMixer mixer, string parameter) => mixer.GetFloat(parameter, out float value) ? value : float.NaN;

    public static string Lamps() => string.Join(", ", signal.lights.Select(l => l.GetComponent<Renderer>().material.name));
}
