/*
 * xUnit tests that load RumageGameScene through Play and drive it the way a player would, by
 * clicks, drags, waits and single frames. They then check the board layout, the order of turn
 * states, where cards end up, tints, the info text and the end panels. Each test begins with
 * Play.Load, which fixes the random seed and the diff preference and empties Debug.exceptions. So
 * the closing Assert.Empty(Debug.exceptions) covers only what the scripts logged since that load.
 * Turn states are reached by counting presses of Next: the first press after a load gives Draw,
 * and four more presses come back round to Draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Once passed to _Attach, it keeps every state given to _UpdateGameStateStatus in arrival
    /// order, so a test can compare the whole sequence at once.
    /// </summary>
    private class Recorder : _IGameStatusHandler
    {
        public List<_EGameState> States = new List<_EGameState>();
        public void _UpdateGameStateStatus(_EGameState gameCurrentState) => States.Add(gameCurrentState);
    }

    [Fact]
    public void TheBoardIsSetUp()
    {
        // It is set to -1 before the load, so the later check for 60 shows that the scene set the
        // rate and not an earlier test.
        Application.targetFrameRate = -1;
        Play.Load("RumageGameScene");
        var slots = Object.FindObjectsOfType<_GameBarSlotController>();
        Assert.Equal(6, slots.Length);
        // Slots are expected 100 units apart along x, in the order FindObjectsOfType returns them;
        // for example, slot 5 sits at slot 0's position plus (500, 0, 0).
        for (int i = 1; i < 6; i++)
        {
            Assert.Equal(slots[0].transform.position + new Vector3(100 * i, 0, 0), slots[i].transform.position);
        }
        Assert.Equal((1, _EField.Battlefield), (Play.Battle._CardData._EnergyNeeded, Play.Battle._CurrentField));
        Assert.Equal(1, Play.Enemy._CardData._EnergyNeeded);
        Assert.Equal((60, 1), (Application.targetFrameRate, QualitySettings.vSyncCount));
        var plane = Play.Named("BackgroundPlane").transform;
        var start = plane.position;
        // The background plane only has to move at some point during one second of waiting; no
        // particular path is checked.
        Play.Wait(1);
        Assert.NotEqual(start, plane.position);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void NextMovesTheTurnTellsEachHandlerAndGivesTheActionBackAtDraw()
    {
        Play.Load("RumageGameScene");
        var recorder = new Recorder();
        Play.Find<_GameStateController>()._Attach(recorder);
        Play.DrawAndBench();
        Assert.True(Play.ActionDone);
        // DrawAndBench already pressed Next once, giving Draw, so four more presses record Place,
        // Attack, EntTurn and Draw: five states in all. At that new Draw the action is free again.
        Play.Next(4);
        Assert.Equal(new[] { _EGameState.Draw, _EGameState.Place, _EGameState.Attack, _EGameState.EntTurn, _EGameState.Draw }, recorder.States);
        Assert.False(Play.ActionDone);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DrawFillsTheHandAlternatingEnergyAndMinionsFromThePileAndAFullHandTurnsThePileRed()
    {
        Play.Load("RumageGameScene");
        Play.Click("Next");
        Assert.Equal("Draw cards!", Play.Info);
        var addons = Object.FindObjectsOfType<_GameBarSlotController>().Select(s => s._GetFieldHandSlotAddonReference()).ToList();
        var cards = addons.Select(a => a.GetChild(0)).ToList();
        // The six slots are filled alternately, starting with an energy card.
        Assert.Equal(new[] { "_CardEnergy", "_CardMinion", "_CardEnergy", "_CardMinion", "_CardEnergy", "_CardMinion" }, cards.Select(c => c.gameObject.tag));
        // Right after the draw the first card has not reached its slot yet. After a one-second
        // wait every card is within Near's distance of its addon.
        Assert.False(Play.Near(cards[0].position, addons[0].position));
        Play.Wait(1);
        Assert.All(addons, a => Assert.True(Play.Near(a.GetChild(0).position, a.position)));
        var pile = Play.Find<_FieldDrawController>();
        Assert.Equal(Color.white, Play.Tint(pile));
        // Once every slot is full, clicking the pile only turns it red.
        Play.Click("DrawPile");
        Assert.Equal(Color.red, Play.Tint(pile));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void AHandMinionDroppedOnAFreeStandIsBenchedWithTheAction()
    {
        Play.Load("RumageGameScene");
        var minion = Play.DrawAndBench();
        Assert.Same(Play.Stand(0)._GetFieldHandSlotAddonReference(), minion.transform.parent);
        Assert.Equal(_EField.Standfield, minion._CurrentField);
        Assert.True(Play.ActionDone);
    }

    [Fact]
    public void AMinionDroppedOnTheEmptyBattlefieldGoesThereAndATakenOneIsRed()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        var field = Play.Find<_FieldBattleInteraction>();
        var minion = Play.HandMinions[0];
        // While the battlefield holds a minion, the drop is refused: the field turns red and the
        // minion stays in the hand.
        Play.Drag(minion, field);
        Assert.Equal(Color.red, Play.Tint(field));
        Assert.Equal(_EField.Hand, minion._CurrentField);
        Object.Destroy(Play.Battle.gameObject);
        // One frame runs before the second drag because Destroy takes effect at the end of the
        // frame. Without it, the old battle minion would still be found.
        Play.Frame();
        Play.Drag(minion, field);
        Assert.Same(minion, Play.Battle);
        Assert.Equal(_EField.Battlefield, minion._CurrentField);
        Assert.True(Play.ActionDone);
    }

    [Fact]
    public void AnEnergyCardOfAnOwedColourAttachesBesideTheMinionAndPaysIt()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        var battle = Play.Battle;
        var energy = Play.EnergyFor(battle);
        Play.Drag(energy, battle);
        var addon = battle.transform.Find("Addon");
        Assert.Same(addon, energy.transform.parent);
        // An attached energy card sits 30 units to the right of the minion's Addon. The battle
        // minion starts owing one energy card, so after this payment its list is empty.
        Assert.Equal(addon.position + new Vector3(30, 0, 0), energy.transform.position);
        Assert.Empty(battle._EnergyTypeList);
        Assert.True(Play.ActionDone);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void APoweredBenchMinionSwapsWithThePoweredBattleMinionWhichOwesItsEnergyAgain()
    {
        Play.Load("RumageGameScene");
        var battle = Play.Battle;
        var bench = Play.DrawAndBench();
        Play.Drag(bench, battle);
        // The bench minion owes energy, so the swap is refused and the battle minion stays.
        Assert.Equal("No enough energy cards!", Play.Info);
        Assert.Same(battle, Play.Battle);
        // Three presses lead on to EntTurn, and DrawAndPowerBattle's own press reaches Draw. Then
        // Next(4) reaches the following Draw, where the bench minion is powered and dropped.
        Play.Next(3);
        Play.DrawAndPowerBattle();
        Play.Next(4);
        Play.Drag(Play.EnergyFor(bench), bench);
        Play.Drag(bench, battle);
        Play.Frame();
        Assert.Same(bench, Play.Battle);
        Assert.Same(Play.Stand(0)._GetFieldHandSlotAddonReference(), battle.transform.parent);
        Assert.Equal(_EField.Standfield, battle._CurrentField);
        // Once swapped back to the bench, the old battle minion owes its full base list again, and
        // the energy attached to it is gone.
        Assert.Equal(battle._BaseEnergyTypeList, battle._EnergyTypeList);
        Assert.Equal(0, battle.transform.Find("Addon").childCount);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void DuringPlaceABenchMinionDroppedOnTheHandTakesTheFirstFreeSlotWithoutItsEnergy()
    {
        Play.Load("RumageGameScene");
        var bench = Play.DrawAndBench();
        Play.Next(4);
        Play.Drag(Play.EnergyFor(bench), bench);
        Play.Next(4);
        // Discarding the card in slot 3 makes it the only free slot, so the returning bench minion
        // must land there.
        var slot = Object.FindObjectsOfType<_GameBarSlotController>()[3];
        Play.Drag(slot._GetFieldHandSlotAddonReference().GetChild(0), Play.Find<_FieldDiscardController>());
        // This press moves from Draw to Place, the only state in which the hand takes back a bench
        // minion.
        Play.Next();
        Play.Drag(bench, Play.Find<_GameBarInteraction>());
        Play.Frame();
        Assert.Same(slot._GetFieldHandSlotAddonReference(), bench.transform.parent);
        Assert.Equal(_EField.Hand, bench._CurrentField);
        Assert.Equal(0, bench.transform.Find("Addon").childCount);
        Assert.True(Play.ActionDone);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void OneHandMinionOrEnergyCardIsDiscardedUntilDrawOrPlaceResetsTheCounter()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        var counter = Play.Find<_FieldDiscardController>();
        var energy = Play.HandEnergy[0];
        Play.Drag(energy, counter);
        // The counter reads 0 after the one allowed discard. The minion dropped next stays in the
        // hand, while the hand keeps two of its three energy cards.
        Assert.Equal("0", counter._TextNumber.text);
        var minion = Play.HandMinions[0];
        Play.Drag(minion, counter);
        Play.Frame();
        Assert.Equal(2, Play.HandEnergy.Count);
        Assert.Contains(minion, Play.HandMinions);
        Play.Next();
        // Moving on to Place sets the counter back to 1, so the same minion can now be discarded.
        Assert.Equal("1", counter._TextNumber.text);
        Play.Drag(minion, counter);
        Play.Frame();
        Assert.Equal("0", counter._TextNumber.text);
        Assert.DoesNotContain(minion, Play.HandMinions);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void APoweredBattleMinionAttacksTheEnemyUntilTheWinPanelShows()
    {
        Play.Load("RumageGameScene");
        Play.DrawAndPowerBattle();
        var enemy = Play.Enemy;
        int life = enemy._CardData._Life;
        // Two presses, Place then Attack, make the powered battle minion strike once.
        Play.Next(2);
        Assert.Equal(life - Play.Battle._CardData._Attack, enemy._CardData._Life);
        Assert.Equal("CameraShake", Camera.main.GetComponent<Animator>().lastTrigger);
        // The loop is capped at five turns, so a win that never comes fails the test instead of
        // looping forever.
        for (int turn = 0; turn < 5 && !Play.Named("WinPanel").activeSelf; turn++) Play.Next(4);
        Assert.True(Play.Named("WinPanel").GetComponent<AudioSource>().isPlaying);
        Assert.Null(Play.Enemy);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void ThePoweredEnemyAttacksEachTurnAndAFirstKnockoutBringsTheBenchMinionToBattle()
    {
        // With diff 2 the enemy needs two energy cards, which leaves it unpowered after the first
        // turn.
        Play.Load("RumageGameScene", diff: 2);
        var battle = Play.Battle;
        var bench = Play.DrawAndBench();
        int life = battle._CardData._Life;
        Play.Next(3);
        // After EntTurn the enemy holds one energy card on its Addon and has not hit the battle
        // minion yet.
        Assert.Equal(1, Play.Enemy.transform.Find("Addon").childCount);
        Assert.Equal(life, battle._CardData._Life);
        Play.Next(4);
        Assert.Equal(life - Play.Enemy._CardData._Attack, battle._CardData._Life);
        for (int turn = 0; turn < 5 && battle._CurrentField != _EField.Graveyard; turn++) Play.Next(4);
        Assert.Same(bench, Play.Battle);
        Assert.Same(Play.Find<_FieldGraveController>().transform.Find("Addon"), battle.transform.parent);
        Assert.Equal(Color.gray, Play.Tint(battle));
        Assert.True(Play.Named("Graveyard").transform.Find("Info").gameObject.activeSelf);
        Assert.False(Play.Named("LosePanel").activeSelf);
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void InfoTextsClearAfterTwoSecondsAndTheDrawTextStaysUntilPlace()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        Play.Wait(3);
        Assert.Equal("Draw cards!", Play.Info);
        Play.Next();
        Assert.Equal("", Play.Info);
        Play.Next();
        Assert.Equal("No enough energy cards!", Play.Info);
        // Next already waited 0.4 s, so this makes 1.9 s and the text is still shown. The next 0.2
        // s makes 2.1 s, past the two seconds after which the text clears.
        Play.Wait(1.5f);
        Assert.Equal("No enough energy cards!", Play.Info);
        Play.Wait(0.2f);
        Assert.Equal("", Play.Info);
    }

    [Fact]
    public void TheWinAndLosePanelsMenuButtonLoadsTheMenu()
    {
        Play.Load("RumageGameScene");
        // 99 damage knocks out a fresh enemy or battle minion outright. With an empty bench this
        // brings up the win panel or the lose panel, whose Menu button is then clicked.
        Play.Enemy._AddDamage(99);
        Play.Click("Menu");
        Assert.Equal("MenuScene", Play.Scene);
        Play.Load("RumageGameScene");
        Play.Battle._GiveDamageToThisMinion(99);
        Play.Click("Menu");
        Assert.Equal("MenuScene", Play.Scene);
    }
}
