/*
 * xUnit tests for MenuScene and CardGameTutorial. They cover each button's panel, scene change,
 * preference or sound, the tutorial's timed steps and its return to the menu, and _PlayStep on its
 * own, driven by _Show calls with chosen times.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PlayShowsTheDifficultiesBackReturnsAndEasyStartsAGameAgainstALevelTwoEnemy()
    {
        Play.Load("MenuScene");
        Play.Click("Play");
        Assert.True(Play.Named("DifficultyPanel").activeSelf);
        Assert.False(Play.Named("MenuCanvas").activeSelf || Play.Named("MenuButtons").activeSelf);
        Play.Click("Back");
        Assert.True(Play.Named("MenuCanvas").activeSelf && Play.Named("MenuButtons").activeSelf);
        Assert.False(Play.Named("DifficultyPanel").activeSelf);
        Play.Click("Play");
        Play.Click("Easy");
        // Easy stores diff 2, and the game it loads gives an enemy that needs two energy cards.
        Assert.Equal(2, PlayerPrefs.GetInt("diff"));
        Assert.Equal("RumageGameScene", Play.Scene);
        Assert.Equal(2, Play.Enemy._CardData._EnergyNeeded);
        Assert.Empty(UnityEngine.Debug.exceptions);
    }

    [Fact]
    public void AboutShowsItsPanelAndCloseHidesIt()
    {
        Play.Load("MenuScene");
        Play.Click("About");
        Assert.True(Play.Named("AboutPanel").activeSelf);
        Play.Click("Close");
        Assert.False(Play.Named("AboutPanel").activeSelf);
    }

    [Fact]
    public void WebOpensTheStudiosAddress()
    {
        Play.Load("MenuScene");
        var output = new StringWriter();
        var console = Console.Out;
        // Console output is captured around the click to catch the line the stub writes for
        // OpenURL. It is restored before the assertion.
        Console.SetOut(output);
        Play.Click("Web");
        Console.SetOut(console);
        Assert.Contains("OpenURL: https://studio.example/", output.ToString());
    }

    [Fact]
    public void TutorialLoadsTheTutorialScene()
    {
        Play.Load("MenuScene");
        Play.Click("Tutorial");
        Assert.Equal("CardGameTutorial", Play.Scene);
    }

    [Fact]
    public void EachMenuSoundPlaysFromItsButton()
    {
        Play.Load("MenuScene");
        foreach (var (button, sound) in new[] { ("About", "MoveCardSound"), ("Play", "DeckSound"), ("Back", "FlipCardSound") })
        {
            Assert.False(Play.Named(sound).GetComponent<AudioSource>().isPlaying);
            Play.Click(button);
            Assert.True(Play.Named(sound).GetComponent<AudioSource>().isPlaying);
        }

        // Each method plays its own source also when the three sit on one object.
        var shared = new GameObject("Sounds");
        // The object stays inactive until all three fields are set. Only then is it activated and
        // given a frame, so the manager first runs with its own sources in place.
        shared.SetActive(false);
        var manager = shared.AddComponent<_SoundCardMenuManager>();
        var sources = new List<AudioSource>();
        foreach (var field in new[] { "pobranieZDeckaSound", "przelozenieKartySound", "odwrocenieKartyDoGorySound" })
        {
            sources.Add(shared.AddComponent<AudioSource>());
            Scenes.Set(manager, field, sources[^1]);
        }
        shared.SetActive(true);
        Play.Frame();
        manager._przelozenieKartySound();
        // Only the source stored in przelozenieKartySound plays, even though all three sit on one
        // object.
        Assert.Equal(new[] { false, true, false }, sources.Select(source => source.isPlaying));
    }

    [Fact]
    public void StepsShowWithTheirSoundHideAtTheirEndAndAt85SecondsTheMenuReturns()
    {
        // The key is removed first, so reading 1 later shows that the tutorial wrote it.
        PlayerPrefs.DeleteKey("Level");
        Play.Load("CardGameTutorial");
        var step = Play.Named("Step2");
        // Step2 is still hidden at 14.9 s and shown by 15.1 s. It is hidden again by 35.1 s, and
        // by 85.1 s the menu has loaded.
        Play.Wait(14.9f);
        Assert.False(step.activeSelf);
        Play.Wait(0.2f);
        Assert.True(step.activeSelf && step.GetComponent<AudioSource>().isPlaying);
        Play.Wait(20);
        Assert.False(step.activeSelf);
        Play.Wait(50);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal("MenuScene", Play.Scene);
        Play.Load("CardGameTutorial");
        Play.Click("Menu");
        Assert.Equal("MenuScene", Play.Scene);
    }

    [Fact]
    public void PlayStepShowsOneCallAfterItsStartAndHidesAtItsEndEvenBeforeShowing()
    {
        var step = new GameObject("Step");
        var audio = step.AddComponent<AudioSource>();
        step.SetActive(false);
        var play = new _PlayStep();
        play._Show(2, 2, 5, audio, step);
        Assert.False(step.activeSelf);
        // A call at the start time 2 does not show the step. A later call at 2.1 shows it and
        // starts its audio, and the end time 5 hides it.
        play._Show(2.1f, 2, 5, audio, step);
        Assert.True(step.activeSelf && audio.isPlaying);
        play._Show(5, 2, 5, audio, step);
        Assert.False(step.activeSelf);

        var late = new GameObject("Late");
        late.SetActive(false);
        play = new _PlayStep();
        // The first call at 4.9 leaves the step hidden, like the call at 2 above. Reaching the end
        // at 5 stops it from ever showing, so the call at 6 leaves it hidden too.
        play._Show(4.9f, 2, 5, null, late);
        play._Show(5, 2, 5, null, late);
        play._Show(6, 2, 5, null, late);
        Assert.False(late.activeSelf);
    }
}
