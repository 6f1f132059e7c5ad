/*
 * xUnit tests for the game's refusals and edge cases: how diff sets the enemy's level, the first
 * draw with a slot already taken, drops that must be refused, a second knockout, and time running
 * again after a loss. They use the same Play helpers and press counts as GameTests: one press of
 * Next after a load reaches Draw.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TheEnemysLevelFollowsDiffAndAMissingKeyGivesLevelOne()
    {
        Play.Load("RumageGameScene", diff: 3);
        Assert.Equal(3, Play.Enemy._CardData._EnergyNeeded);
        // diff 0 removes the key, and a missing key gives a level-one enemy.
        Play.Load("RumageGameScene", diff: 0);
        Assert.Equal(1, Play.Enemy._CardData._EnergyNeeded);
    }

    [Fact]
    public void TheFirstDrawAlternatesOverTheFreeSlotsOnly()
    {
        Play.Load("RumageGameScene");
        var slots = Object.FindObjectsOfType<_GameBarSlotController>();
        // A bare child in slot 0's addon makes that slot count as taken. The five free slots then
        // alternate energy and minion, giving three energy cards and two minions.
        new GameObject("Taken").transform.SetParent(slots[0]._GetFieldHandSlotAddonReference());
        Play.Next();
        Assert.Equal((3, 2), (Play.HandEnergy.Count, Play.HandMinions.Count));
        Assert.Empty(Debug.exceptions);
    }

    [Fact]
    public void TheBenchRefusesATakenStandOrAMissingActionAndIgnoresTheBattleMinion()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        var battle = Play.Battle;
        Play.Drag(battle, Play.Stand(1));
        Assert.Equal(_EField.Battlefield, battle._CurrentField);
        Assert.False(Play.ActionDone);
        var minions = Play.HandMinions;
        // The first minion takes stand 0 and the action. The second is refused there because the
        // stand is taken, then refused at stand 1 because no action is left.
        Play.Drag(minions[0], Play.Stand(0));
        Play.Drag(minions[1], Play.Stand(0));
        Assert.Equal(Color.red, Play.Tint(Play.Stand(0)));
        Play.Drag(minions[1], Play.Stand(1));
        Assert.Equal(Color.red, Play.Tint(Play.Stand(1)));
        Assert.Equal(_EField.Hand, minions[1]._CurrentField);
    }

    [Fact]
    public void EnergyIsRefusedForAHandMinionAColourNotOwedOrWithNoActionLeft()
    {
        Play.Load("RumageGameScene");
        Play.Next();
        var hand = Play.HandMinions[0];
        // Energy dropped on a hand minion is refused, and so is a colour the battle minion does
        // not owe.
        Play.Drag(Play.EnergyFor(hand), hand);
        Assert.Equal(Color.red, Play.Tint(hand));
        var battle = Play.Battle;
        var wrong = Play.HandEnergy.Find(e => !battle._EnergyTypeList.Contains(e._CardEnergyType));
        Play.Drag(wrong, battle);
        Assert.Equal(Color.red, Play.Tint(battle));
        Play.Drag(hand, Play.Stand(0));
        // Benching used the action, so this drop is refused too. Each minion still owes one card,
        // and three energy cards stay in the hand.
        Play.Drag(Play.EnergyFor(battle), battle);
        Assert.Equal((1, 1, 3), (hand._EnergyTypeList.Count, battle._EnergyTypeList.Count, Play.HandEnergy.Count));
    }

    [Fact]
    public void TheHandRefusesABenchMinionOutsidePlaceWithoutAnActionOrWithoutRoom()
    {
        Play.Load("RumageGameScene");
        var bench = Play.DrawAndBench();
        var bar = Play.Find<_GameBarInteraction>();
        Play.Drag(bench, bar);
        // During Draw the hand's panel turns red.
        Assert.Equal(Color.red, bar.transform.Find("Panel").GetComponent<UnityEngine.UI.Image>().color);
        Play.Next();
        Play.Drag(bench, bar);
        // The press reaches Place, but the action went on benching during Draw.
        Assert.Equal("No action point!", Play.Info);
        // Four presses reach the next Place with a freshly filled hand, so there is no room.
        Play.Next(4);
        Play.Drag(bench, bar);
        Assert.Equal("No room!", Play.Info);
        Assert.Equal(_EField.Standfield, bench._CurrentField);
    }

    [Fact]
    public void AKnockoutIsLostWithAnEmptyBenchOrASecondTime()
    {
        Play.Load("RumageGameScene");
        Play.Battle._GiveDamageToThisMinion(99);
        Assert.True(Play.Named("LosePanel").GetComponent<AudioSource>().isPlaying);
        // A knockout with an empty bench loses at once and stops time.
        Assert.Equal(0, Time.timeScale);

        Play.Load("RumageGameScene");
        Play.DrawAndBench();
        Play.Next(3);
        // Both stands are filled, so the first knockout is survived and only the second loses.
        Play.DrawAndBench(1);
        Play.Battle._GiveDamageToThisMinion(99);
        Assert.False(Play.Named("LosePanel").activeSelf);
        Play.Battle._GiveDamageToThisMinion(99);
        Assert.True(Play.Named("LosePanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ABenchMinionBackInTheHandOwesItsRequirementOnce()
    {
        Play.Load("RumageGameScene");
        var bench = Play.DrawAndBench();
        Play.Next(4);
        // Discarding one energy card frees a slot for the returning minion.
        Play.Drag(Play.HandEnergy[0], Play.Find<_FieldDiscardController>());
        Play.Next();
        Play.Drag(bench, Play.Find<_GameBarInteraction>());
        Assert.Equal(_EField.Hand, bench._CurrentField);
        // Its owed list equals the base list, not the base list twice.
        Assert.Equal(bench._BaseEnergyTypeList, bench._EnergyTypeList);
    }

    [Fact]
    public void ANewGameAfterALossRunsItsTime()
    {
        // The loss leaves timeScale at 0. The new game must set it back to 1, or Next's 0.4 s wait
        // would never pass and the drawn cards would not reach their slots.
        Play.Load("RumageGameScene");
        Play.Battle._GiveDamageToThisMinion(99);
        Play.Click("Menu");
        Play.Click("Play");
        Play.Click("Amateur");
        Play.Next();
        Assert.Equal(1, Time.timeScale);
        Assert.All(Object.FindObjectsOfType<_GameBarSlotController>(), s => Assert.True(Play.Near(s._GetFieldHandSlotAddonReference().GetChild(0).position, s.transform.position)));
    }
}
