// The start: plays the engine's part for every job with its own input and prints what the scripts then show.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using static SceneBuilder;

// Reads each key as an int and joins them as key=value, so Prefs("car") after the Drive on car 2
// gives "car=2"; a key never set reads 0.
string Prefs(params string[] keys) => string.Join(", ", Array.ConvertAll(keys, k => $"{k}={PlayerPrefs.GetInt(k)}"));
string Scene() => SceneManager.GetActiveScene().name;
void Show(string step) => Console.WriteLine($"{step}: {CarView()}");

Console.WriteLine("== splash and loading screen");
// Set before Splash() runs, because the loading screen's Awake runs inside AddComponent and the
// tests expect it to reset both flags to 0 straight away.
PlayerPrefs.SetInt("UINumber", 3); // as an earlier run left them
PlayerPrefs.SetInt("FirstLogin", 1);
SceneBuilder.Splash();
Engine.Frame();
Console.WriteLine($"loading screen awake: {Prefs("UINumber", "FirstLogin")}");
// The tests expect the scene to switch at 3.5 s, so 3.4 s still shows Splash and the next 0.2 s
// crosses that mark.
Engine.Advance(3.4f);
Console.WriteLine($"at 3.4 s: scene {Scene()}");
Engine.Advance(0.2f);
Console.WriteLine($"at 3.6 s: scene {Scene()}, LoadingScreen kept: {GameObject.Find("LoadingScreen") != null}");

Console.WriteLine("== car selection and settings, with 12000 coins saved");
PlayerPrefs.SetInt("Coin", 12000);
PlayerPrefs.SetFloat("Sfx", -10);
PlayerPrefs.SetFloat("bgMusic", -20);
MainMenu();
Engine.Frame();
Show("open");
// Five presses are enough to reach car 5 from car 1, so the later lines show where the tests
// expect Next to stop.
for (int i = 0; i < 5; i++) { cars.right_bttn(); Show("Next"); }
cars.busselection(1);
cars.left_bttn();
Show("busselection(1), Prev");
// Car 2 costs 5000 in the tests, so this buy leaves 12000 - 5000 = 7000 coins.
cars.busselection(2);
cars.Buy_bttn();
Show("busselection(2), Buy");
// Car 4 costs 15000, more than the 7000 left, so the tests expect no purchase and the store panel
// shown instead.
cars.busselection(4);
cars.Buy_bttn();
Show("busselection(4), Buy");
cars.right_bttn();
Show("Next");
// Car 2 is owned by now, so Drive saves car=2 and shows the level panel; car 4 is not, so the
// second Drive leaves car at 2.
cars.busselection(2);
cars.Drive_bttn();
Console.WriteLine($"car 2, Drive: {Prefs("car")}, level panel {OnOff(levelSelection.transform.GetChild(0).gameObject.activeSelf)}");
cars.busselection(4);
cars.Drive_bttn();
Console.WriteLine($"car 4, Drive: {Prefs("car")}");
PlayerPrefs.SetInt("Coin", 9000);
cars.ResetGame();
Show("9000 coins saved by a level, ResetGame");
Console.WriteLine($"settings open: sliders {sfxSlider.value} and {musicSlider.value}");
setting.sfxHandler(sfxSlider.value = -5);
setting.musicHandler(musicSlider.value = -30);
Console.WriteLine($"moved to -5 and -30: FX {Mixer(audioMixer, "FX")}, TrainAudio {Mixer(trainAudioMixer, "TrainAudio")}, " +
    $"bgMusic {Mixer(audioMixer, "bgMusic")}, saved {PlayerPrefs.GetFloat("Sfx")} and {PlayerPrefs.GetFloat("bgMusic")}");

Console.WriteLine("== a level");
Level();
Engine.Frame();
Console.WriteLine($"start: lamps {Lamps()}");
// The lamps are expected to swap 0.1 s after this call and back 20 s later, so the steps land at
// 0.05 s, 0.15 s and 20.15 s.
signal.startRedLight();
Engine.Advance(0.05f);
Console.WriteLine($"startRedLight: sign texture {signal._material.mainTexture.name}; at 0.05 s lamps {Lamps()}");
foreach (float step in new[] { 0.1f, 20 })
{
    Engine.Advance(step);
    Console.WriteLine($"{step} s later: lamps {Lamps()}");
}
signal.startRedLight();
Engine.Advance(0.2f);
Console.WriteLine($"startRedLight again, 0.2 s later: lamps {Lamps()}");
// Each piece is expected to play its sound only on first contact, so the second car leaves the
// tunnel snapshot in place.
foreach (var car in trainCars)
    foreach (var piece in trackPieces)
    {
        Touch(car, piece);
        Console.WriteLine($"{car.name} on {piece.transform.root.gameObject.name}: {trainSound.snapshots[0].audioMixer.currentSnapshot.name}");
    }
// The siding's left track shares the Left_track tag with the double track's, but only the double
// track's tracks are expected to end track-change mode.
foreach (var track in new[] { otherLeftTrack, trackPieces[0], rightTrack })
{
    Console.Write($"track-change control {OnOff(TrackChangeControl().activeSelf)}; ");
    Touch(trainCars[0], track);
    Console.WriteLine($"car1 on {track.tag} of {track.transform.root.gameObject.name}: {OnOff(TrackChangeControl().activeSelf)}");
}
