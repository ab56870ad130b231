/*
 * Checks the single rules under the scenarios: the one-item inventory, the minutes-and-seconds
 * timer format and its stop at zero, the GameManager's states, the phone validator's separators
 * and length limit, and the default volumes. Each test that needs a scene reaches it through
 * World, then sets fields directly to force the edge cases.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : World
{
    [Fact]
    public void InventoryHoldsOneItemAndDropsTheFirstForTheNext()
    {
        Reach("Level1");
        Play("W", "F", "");
        // With the pig put in reach, picking it drops the cow. The slot list then holds only the
        // pig, and itemHolding stays 0.
        Find("Pig").transform.position = new Vector3(1, 1, 2);
        Play("F");
        var inventory = Get<Inventory>("Player");
        Assert.Equal(new PickUpController[] { Get<AnimalPickupController>("Pig") }, inventory.slots);
        Assert.Equal(0, inventory.itemHolding);
        Assert.Equal("AnimalContainer", Find("Pig").transform.parent.name);
        Assert.Null(Find("Cow").transform.parent);
        Find("Sheep").transform.position = new Vector3(-1, 1, 2);
        // A pick of the sheep still leaves a single item: Slot1 shows SheepIcon and Slot2 stays
        // empty.
        Play("", "F");
        Assert.Equal(new[] { "SheepIcon", "emptySlot" }, new[] { "Slot1", "Slot2" }.Select(s => Get<Image>(s).sprite.name));
        // Dropping the only item empties the slots and sets itemHolding to -1.
        Play("Q");
        Assert.Empty(inventory.slots);
        Assert.Equal(-1, inventory.itemHolding);
    }

    [Fact]
    public void TimersShowMinutesAndSecondsAndStopAtZero()
    {
        Reach("Level1");
        var logic = Get<LogicScript>("Logic");
        // 75.4 shows as 01:15, because 75 / 60 gives 1 minute, 75 mod 60 gives 15 seconds, and the
        // fraction is dropped.
        logic.timer = 75.4f;
        Play("");
        Assert.Equal("01:15", Text("Timer"));
        // At 0.04 the first step does not yet end the run. The second step clamps the timer to 0
        // and sets timerHasRunOut.
        logic.timer = 0.04f;
        Play("");
        Assert.False(logic.gameManager.timerHasRunOut);
        Play("");
        Assert.Equal(0, logic.timer);
        Assert.Equal("00:00", Text("Timer"));
        Assert.True(logic.gameManager.timerHasRunOut);

        Go("Village");
        var village = Get<VillageLogic>("Waves");
        // 125.4 gives 2 minutes and 5 seconds, shown as 02:05.
        village.timer = 125.4f;
        Play("");
        Assert.Equal("02:05", Text("Timer"));
    }

    [Fact]
    public void GameManagerGoesFromStartThroughPauseToGameOver()
    {
        Start("Level1");
        var manager = Get<GameManager>("GameManager");
        // Escape in the Start state is ignored: the state is unchanged and no panel opens.
        Play("", "Escape", "");
        Assert.Equal(GameManager.GameState.Start, manager.State);
        Assert.False(Find("ControlPanel").activeSelf);
        Play("Return", "");
        Assert.Equal(GameManager.GameState.Playing, manager.State);
        Play("Escape", "", "");
        Assert.Equal(GameManager.GameState.Paused, manager.State);
        Assert.False(Get<PlayerMotor>("Player").enabled);
        Play("Escape", "");
        Assert.Equal(GameManager.GameState.Playing, manager.State);
        // Zeroing the timer reaches GameOver within two steps without leaving Level1.
        Get<LogicScript>("Logic").timer = 0;
        Play("", "");
        Assert.Equal(GameManager.GameState.GameOver, manager.State);
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void PhoneValidatorAddsEachSeparatorAndTakesNoMoreThanANumber()
    {
        var validator = new TMP_PhoneNumberValidator();
        (string, int) Type(string text, char ch)
        {
            int caret = 0;
            validator.Validate(ref text, ref caret, ch);
            return (text, caret);
        }
        // Each call starts with the caret at 0, and the returned caret ends at the new text
        // length, so it is 6 after "(555) ".
        Assert.Equal(("(5", 2), Type("", '5'));
        Assert.Equal(("(555) ", 6), Type("(55", '5'));
        Assert.Equal(("(555) 1", 7), Type("(555", '1'));
        Assert.Equal(("(555) 1", 7), Type("(555)", '1'));
        // The sixth digit brings the dash with it.
        Assert.Equal(("(555) 123-", 10), Type("(555) 12", '3'));
        Assert.Equal(("(555) 123-4", 11), Type("(555) 123", '4'));
        // A full 14-character number refuses further digits and keeps its text.
        Assert.Equal(("(555) 123-4567", 14), Type("(555) 123-4567", '8'));
    }

    [Fact]
    public void FirstPanelEverOpenedSetsEveryVolumeToFull()
    {
        Reach("Level1");
        // After the host reset, the first opening of the panel stores 1 for all three volume keys.
        Play("Escape", "", "");
        foreach (var key in new[] { "mainVolume", "effectsVolume", "musicVolume" })
            Assert.Equal(1, PlayerPrefs.GetFloat(key));
        Assert.Equal(1, Get<Slider>("MusicVolume").value);
        Assert.Equal(1, AudioListener.volume);
    }
}
