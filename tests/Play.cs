// Loads the host's scenes and drives them with the host's commands, for the tests.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// All game state lives in static lists and settings, which is why the assembly attribute above
/// makes the tests run one at a time.
/// </summary>
public static class Play
{
    /// <summary>
    /// The seed is fixed so draws repeat from run to run. A diff of 0 or less removes the key to
    /// test the missing-key case. Exceptions are cleared so each test sees only its own. One frame
    /// then lets the loaded scene's scripts run before the test looks at it.
    /// </summary>
    public static void Load(string scene, int seed = 1, int diff = 1)
    {
        Scenes.Register();
        UnityEngine.Random.InitState(seed);
        if (diff > 0) PlayerPrefs.SetInt("diff", diff);
        else PlayerPrefs.DeleteKey("diff");
        Debug.exceptions.Clear();
        SceneManager.LoadScene(scene);
        PlayerLoop.Frame(Host.FrameTime);
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static void Click(string name) => Host.Run("click " + name);
    /// <summary>
    /// The invariant culture writes 0.4 with a dot on any machine.
    /// </summary>
    public static void Wait(float seconds) => Host.Run("wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture));
    /// <summary>
    /// Both ends are named by their GameObject's instance ID.
    /// </summary>
    public static void Drag(Component from, Component to) => Host.Run($"drag {from.gameObject.GetInstanceID()} {to.gameObject.GetInstanceID()}");

    /// <summary>Presses Next, each time letting drawn cards finish their slide from the pile.</summary>
    public static void Next(int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Click("Next");
            // 0.4 s of scaled time must pass, so nothing moves on while timeScale is 0.
            Wait(0.4f);
        }
    }

    public static void Frame() => PlayerLoop.Frame(Host.FrameTime);
    /// <summary>
    /// The x and y gaps are added and z is ignored; for example, gaps of 0.5 and 0.4 give 0.9,
    /// which counts as near.
    /// </summary>
    public static bool Near(Vector3 a, Vector3 b) => System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y) < 1;
    public static GameObject Named(string name) => Host.Objects().Find(o => o.name == name);
    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    public static string Info => Find<_InformactionController>()._InfoText.text;
    public static bool ActionDone => Find<_GameStateManager>().__ActionDone();
    public static Color Tint(Component c) => c.transform.Find("Background").GetComponent<Image>().color;
    public static _CardMinionController Battle => Find<_FieldBattleController>().GetComponentInChildren<_CardMinionController>();
    public static _EnemyCardMinionController Enemy => Find<_EnemyFieldController>().GetComponentInChildren<_EnemyCardMinionController>();
    /// <summary>
    /// The index follows the order FindObjectsOfType returns.
    /// </summary>
    public static _FieldStandController Stand(int i) => Object.FindObjectsOfType<_FieldStandController>()[i];
    public static List<_CardMinionController> HandMinions => Find<_GameBarController>().GetComponentsInChildren<_CardMinionController>().ToList();
    public static List<_CardEnergyController> HandEnergy => Find<_GameBarController>().GetComponentsInChildren<_CardEnergyController>().ToList();

    /// <summary>A hand energy card of a colour that the minion owes.</summary>
    public static _CardEnergyController EnergyFor(_CardMinionController minion) => HandEnergy.First(e => minion._EnergyTypeList.Contains(e._CardEnergyType));

    /// <summary>Draw, then bench the first hand minion with the turn's action.</summary>
    public static _CardMinionController DrawAndBench(int stand = 0)
    {
        Next();
        var minion = HandMinions[0];
        // This uses up the turn's action, as ActionDone then shows.
        Drag(minion, Stand(stand));
        return minion;
    }

    /// <summary>Draw, then power the battle minion with the turn's action.</summary>
    public static void DrawAndPowerBattle()
    {
        Next();
        Drag(EnergyFor(Battle), Battle);
        // Fails at once if the energy drop did not make the battle minion able to attack or move
        // back.
        Assert.True(Battle.__CanMinionAttackOrMoveBack());
    }
}
