/*
 * Checks the scripts through the same scene builders as the example, asserting on PlayerPrefs, the
 * active scene, CarView's text, the lamp materials, the mixer state and the track-change control.
 * Each test builds its own scene, and the builder's LoadScene drops the previous test's objects
 * together with the coroutines they own. Engine.Frame runs Start where a test needs it, and
 * Engine.Advance moves the shared clock for timed steps. The clock is never reset, so timings are
 * checked only relative to the moment a test starts them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static SceneBuilder;

// The stand-in's state (PlayerPrefs, the scene's objects) is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// xUnit creates the class anew for each test, so saved prefs are cleared before every one;
    /// scene objects are cleared by the next builder instead.
    /// </summary>
    public JobTests() => PlayerPrefs.DeleteAll();

    /// <summary>
    /// Coins are saved before the screen is built, so the selection script's Start, run by Frame,
    /// reads them.
    /// </summary>
    static void OpenCarSelection(int coins)
    {
        PlayerPrefs.SetInt("Coin", coins);
        MainMenu();
        Engine.Frame();
    }

    [Fact]
    public void Splash_loads_the_main_menu_after_3_5_seconds()
    {
        SceneBuilder.Splash();
        Engine.Frame();
        Engine.Advance(3.4f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Engine.Advance(0.2f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Loading_screen_resets_the_flags_and_survives_the_scene_load()
    {
        PlayerPrefs.SetInt("UINumber", 2);
        PlayerPrefs.SetInt("FirstLogin", 1);
        SceneBuilder.Splash();
        // Checked before any Frame, so the reset has to happen in Awake, which runs inside
        // AddComponent.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("UINumber"), PlayerPrefs.GetInt("FirstLogin")));
        // Only objects kept through DontDestroyOnLoad survive this load, so Find succeeds only if
        // the loading screen marked itself.
        SceneManager.LoadScene("MainMenu");
        Assert.NotNull(GameObject.Find("LoadingScreen"));
    }

    [Fact]
    public void Browsing_shows_each_car_and_stops_at_both_ends()
    {
        PlayerPrefs.SetInt("car3", 1);
        OpenCarSelection(800);
        // Prev from the start lands on car 1 with Prev disabled, the lower end.
        cars.left_bttn();
        Assert.Equal("car 1 [car1] 1000 / ELECTRIC / Narrow Gauge; lock on, price 0, Buy on with label on, Garage off, " +
            "Prev off, Next on, store off, coins 800", CarView());
        cars.right_bttn();
        Assert.Equal("car 2 [car2] 1200 / DISEL / Standard Gauge; lock on, price 5000, Buy on with label on, Garage off, " +
            "Prev on, Next on, store off, coins 800", CarView());
        cars.right_bttn();
        Assert.Equal("car 3 [car3] 1400 / HYBRID DISEL / Broad Gauge; lock off, price hidden, Buy off with label off, Garage on, " +
            "Prev on, Next on, store off, coins 800", CarView());
        // From car 5, Next is expected to stay there and disable itself, the upper end.
        cars.busselection(5);
        cars.right_bttn();
        Assert.Equal("car 5 [car5] 1000 / SOLAR ELECTRIC / Standard Gauge; lock on, price 20000, Buy on with label on, Garage off, " +
            "Prev on, Next off, store off, coins 800", CarView());
    }

    [Fact]
    public void Buying_takes_the_price_only_when_the_coins_cover_it()
    {
        // 12000 covers car 3's price of 10000, leaving 2000; car 4 costs 15000, so its buy is
        // refused, car4 stays 0 and the store panel opens, and Prev closes it again.
        OpenCarSelection(12000);
        cars.busselection(3);
        cars.Buy_bttn();
        Assert.Equal((2000, 1), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("car3")));
        Assert.EndsWith("lock off, price hidden, Buy off with label off, Garage on, Prev on, Next on, store off, coins 2000", CarView());
        cars.right_bttn();
        cars.Buy_bttn();
        Assert.Equal((2000, 0), (PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("car4")));
        Assert.EndsWith("lock on, price 15000, Buy on with label on, Garage off, Prev on, Next on, store on, coins 2000", CarView());
        cars.left_bttn();
        Assert.EndsWith("store off, coins 2000", CarView());
    }

    [Fact]
    public void Driving_saves_only_an_owned_car_and_brings_up_the_level_selection()
    {
        // Car 2 is owned and coins are 0; the Drive on car 4, not owned, must leave the saved car
        // at 2.
        PlayerPrefs.SetInt("car2", 1);
        OpenCarSelection(0);
        cars.busselection(2);
        cars.Drive_bttn();
        Assert.True(levelSelection.transform.GetChild(0).gameObject.activeSelf);
        cars.busselection(4);
        cars.Drive_bttn();
        Assert.Equal(2, PlayerPrefs.GetInt("car"));
    }

    [Fact]
    public void Reset_reloads_the_coins_and_returns_to_car_1()
    {
        OpenCarSelection(100);
        cars.busselection(4);
        // Coins change in prefs while the screen is open; ResetGame is expected to reread 700 and
        // return to car 1.
        PlayerPrefs.SetInt("Coin", 700);
        cars.ResetGame();
        Assert.StartsWith("car 1 [car1]", CarView());
        Assert.EndsWith("coins 700", CarView());
    }

    [Fact]
    public void Settings_sliders_show_the_saved_levels_and_drive_the_mixers()
    {
        PlayerPrefs.SetFloat("Sfx", -10);
        PlayerPrefs.SetFloat("bgMusic", -20);
        OpenCarSelection(0);
        Assert.Equal((-10f, -20f), (sfxSlider.value, musicSlider.value));
        setting.sfxHandler(sfxSlider.value = -5);
        setting.musicHandler(musicSlider.value = -30);
        // FX and TrainAudio both follow the sfx slider; bgMusic follows the music slider.
        Assert.Equal((-5f, -5f, -30f), (Mixer(audioMixer, "FX"), Mixer(trainAudioMixer, "TrainAudio"), Mixer(audioMixer, "bgMusic")));
        Assert.Equal((-5f, -30f), (PlayerPrefs.GetFloat("Sfx"), PlayerPrefs.GetFloat("bgMusic")));
    }

    [Fact]
    public void Red_light_swaps_the_lamps_after_0_1_s_for_20_s_and_only_once()
    {
        const string idle = "stop off, stop off, red on, red on", red = "stop on, stop on, red off, red off";
        Level();
        Engine.Frame();
        Assert.Equal(idle, Lamps());
        signal.startRedLight();
        Assert.Contains(signal._material.mainTexture, signal.textures);
        // Elapsed times 0.05, 0.15, 20.05 and 20.15 s bracket the swap at 0.1 s and the swap back
        // at 20.1 s.
        Engine.Advance(0.05f);
        Assert.Equal(idle, Lamps());
        Engine.Advance(0.1f);
        Assert.Equal(red, Lamps());
        Engine.Advance(19.9f);
        Assert.Equal(red, Lamps());
        Engine.Advance(0.1f);
        Assert.Equal(idle, Lamps());
        // A second call after the first cycle is expected to change nothing.
        signal.startRedLight();
        Engine.Advance(0.2f);
        Assert.Equal(idle, Lamps());
    }

    [Fact]
    public void Track_sound_changes_once_per_piece_across_both_cars()
    {
        Level();
        // No Frame here: contacts alone are expected to drive the sound.
        var snapshots = trainSound.snapshots;
        foreach (var car in trainCars)
            for (int piece = 0; piece < 3; piece++)
            {
                // Pieces and snapshots follow the same enum order, so the first car's touch of
                // piece i should select snapshot i.
                Touch(car, trackPieces[piece]);
                // The second car meets pieces whose sound has been played: the last one stays.
                Assert.Same(snapshots[car == trainCars[0] ? piece : 2], snapshots[0].audioMixer.currentSnapshot);
            }
    }

    [Fact]
    public void Track_change_mode_ends_only_on_the_double_tracks_left_or_right_track()
    {
        foreach (bool right in new[] { false, true })
        {
            // Rebuilt in each round so that the mode reached in the first round does not carry
            // into the second.
            Level();
            Touch(trainCars[0], otherLeftTrack);
            // After a touch of the siding's left track and a plain piece, the control is expected
            // to be shown.
            Touch(trainCars[0], trackPieces[0]);
            Assert.True(TrackChangeControl().activeSelf);
            Touch(trainCars[1], right ? rightTrack : leftTrack);
            Assert.False(TrackChangeControl().activeSelf);
        }
    }
}
