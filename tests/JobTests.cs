/*
 * Drives the game end to end, one scenario per test, through the World base class. Each test loads
 * a scene with Start or Reach, feeds input lines to Play, and then checks which objects are
 * active, UI texts, transforms, printed effect and sound lines, and the host's quit flag. Reach
 * always begins at Level1, and Go carries the same player into later scenes, so every position and
 * timing asserted here builds on that shared start. Find returns the last object with a name, so a
 * clone or a later-loaded copy is found before an earlier one.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job in shared/JOBS.md, in its order.
public class JobTests : World
{
    [Fact]
    public void MainMenuShowsControlsAndVersionAndStartsLevel1()
    {
        Start("MainMenu");
        Play("click=Controls");
        Assert.True(Find("ControlsPanel").activeSelf);
        Assert.False(Find("Start").activeSelf || Find("Quit").activeSelf || Find("Controls").activeSelf);
        Play("click=Back");
        Assert.False(Find("ControlsPanel").activeSelf);
        Assert.True(Find("Start").activeSelf && Find("Quit").activeSelf);
        Assert.Equal("Version " + Application.version, Text("VersionText"));
        Play("click=Start");
        Assert.Equal("Level1", Scene);
        // Start resets the host, so the Quit check runs on a fresh menu and not on the Level1
        // scene just loaded.
        Start("MainMenu");
        Play("click=Quit");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EnterStartsLevel1AndItsTimer()
    {
        Start("Level1");
        // One empty step lets the scene's start-up run, and any exception it prints fails the test
        // before the intro text is read.
        Play("");
        Assert.DoesNotContain(printed, line => line.Contains("Exception"));
        Assert.Equal("Get Ready\n Put all the animals in the pit!\n (Press Enter)", Text("MainText"));
        Assert.False(Find("Player").activeSelf || Find("Cow").activeSelf || Find("Timer").activeSelf);
        // Return leaves the Get Ready state, and the check waits one more step before the player,
        // animals, inventory and timer are expected to be active.
        Play("Return", "");
        Assert.True(Find("Player").activeSelf && Find("Cow").activeSelf && Find("InventoryCanvas").activeSelf);
        Assert.True(Find("Timer").activeSelf && Find("Counter").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("");
        Assert.Equal("01:00", Text("Timer"));
        // Twenty steps take the display from 01:00 to 00:59. The other tests count time at this
        // pace of about twenty steps a second, so 1205 steps is just past a minute and 100 steps
        // is about five seconds.
        Play("20");
        Assert.Equal("00:59", Text("Timer"));
    }

    [Fact]
    public void PlayerWalksTurnsJumpsAndCrouches()
    {
        Reach("Level1");
        var player = Find("Player").transform;
        // Four walking steps move the player 1 unit along z, so one step covers 0.25.
        Play("4 W");
        Assert.Equal(1f, player.position.z, 2);
        // Six look steps turn the body to face +x, so three W steps give 3 × 0.25 = 0.75 along x.
        Play("6 look=10,0", "3 W");
        Assert.Equal(1f, player.forward.x, 2);
        Assert.Equal(0.75f, player.position.x, 2);
        // The downward look pitches the camera held in PlayerLook's cam, not the body, so the
        // camera's forward vector is read.
        Play("3 look=0,-100", "");
        Assert.Equal(-Mathf.Sqrt(1 - 0.03f), (Get<PlayerLook>("Player").cam.transform.localRotation * Vector3.forward).y, 2);
        Play("Space", "2");
        Assert.True(player.position.y > 1);
        // Thirty steps let the jump land, then C crouches. Ten steps only take x from 0.75 to
        // 2.25, so a crouched step is 0.15, and the height stays below 0.45.
        Play("30", "C", "10 W");
        Assert.Equal(2.25f, player.position.x, 2);
        Assert.True(player.position.y < 0.45f);
        // A second C stands the player up again: twenty steps add 5, back to 0.25 per step, and
        // the height returns to 0.5.
        Play("C", "20 W");
        Assert.Equal(7.25f, player.position.x, 2);
        Assert.Equal(0.5f, player.position.y, 2);
    }

    [Fact]
    public void AnimalRunsAwayFromAPlayerWhoComesNear()
    {
        Reach("Level1");
        // Eight steps at 0.25 bring the player to z = 2, close enough to set the cow moving.
        Play("8 W");
        var cow = Find("Cow").transform.position;
        Assert.True(Get<Animator>("Cow").GetBool("IsMoving"));
        Play("20");
        Assert.True(Find("Cow").transform.position.z > cow.z + 3);
    }

    [Fact]
    public void FPicksAnAnimalIntoTheInventoryAndQThrowsItForward()
    {
        Reach("Level1");
        // One step forward and then F picks the cow up. It is parented under AnimalContainer and
        // the first slot shows its icon.
        Play("W", "F");
        Assert.Equal("AnimalContainer", Find("Cow").transform.parent.name);
        Assert.Equal("CowIcon", Get<Image>("Slot1").sprite.name);
        // Q unparents the cow and throws it along the player's facing. Fifteen steps give it time
        // to fly past z = 3.
        Play("Q", "15");
        Assert.Null(Find("Cow").transform.parent);
        Assert.True(Find("Cow").transform.position.z > 3);
        Assert.Equal("emptySlot", Get<Image>("Slot1").sprite.name);
    }

    [Fact]
    public void AnimalsInTheLavaScoreAndVanishThenTheVillageLoads()
    {
        Reach("Level1");
        // The cow is carried twenty steps forward before Q throws it, and ten steps let it land in
        // the lava.
        Play("W", "F", "20 W", "Q", "10");
        Assert.Equal("1", Text("Counter"));
        Assert.False(Find("Cow").activeSelf);
        Assert.True(Printed("effect Smoke(Clone) play") && Printed("sound poof at volume 1"));
        // Pig and Sheep are moved straight into the pit. Once all three animals are scored, two
        // steps are enough for Village to load.
        Find("Pig").transform.position = Find("LavaPit").transform.position;
        Find("Sheep").transform.position = Find("LavaPit").transform.position;
        Play("2");
        Assert.Equal("Village", Scene);
    }

    [Fact]
    public void TimeOutEndsEachLevelAndItsButtonsWork()
    {
        Reach("Level1");
        // 1205 steps run the minute-long timer out with a few steps to spare.
        Play("1205");
        Assert.Equal("TRY AGAIN", Text("MainText"));
        Assert.False(Find("Cow").activeSelf);
        Assert.True(Find("NewGame").activeSelf && Find("MainMenu").activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // NewGame reloads Level1 in its Get Ready state, so Return and one step are needed before
        // the player and timer are active again.
        Play("click=NewGame", "Return", "");
        Assert.Equal("Level1", Scene);
        Assert.True(Find("Player").activeSelf && Find("Cow").activeSelf && Find("Timer").activeSelf);

        // Level2 has its own timer and its own time-out text, and its MainMenu button goes to the
        // menu scene.
        Reach("Level2");
        Play("1205");
        Assert.Equal("Oh no you weren't fast enough..", Text("MainText"));
        Assert.True(Cursor.visible);
        Play("click=MainMenu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void EscapePausesAndThePanelKeepsTheVolumes()
    {
        Reach("Level1");
        Play("Escape", "", "");
        Assert.True(Find("ControlPanel").activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Each slider drives a different target. MainVolume sets the listener, EffectsVolume the
        // AnimalContainer source, and MusicVolume both the player's source and the musicVolume
        // preference.
        Play("slider=MainVolume=0.5", "slider=EffectsVolume=0.25", "slider=MusicVolume=0.75");
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.25f, Get<AudioSource>("AnimalContainer").volume);
        Assert.Equal(0.75f, Get<AudioSource>("Player").volume);
        Assert.Equal(0.75f, PlayerPrefs.GetFloat("musicVolume"));
        // While paused, twenty W steps change neither the timer nor the player's z.
        float timer = Get<LogicScript>("Logic").timer;
        Play("20 W");
        Assert.Equal(timer, Get<LogicScript>("Logic").timer);
        Assert.Equal(0, Find("Player").transform.position.z);
        Play("Escape", "");
        Assert.False(Find("ControlPanel").activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Play("4 W");
        Assert.True(Find("Player").transform.position.z > 0.5f);
        // Restart reloads the level. Reopening the panel afterwards must show the same three
        // slider values, which proves they outlive the reload.
        Play("Escape", "", "click=Restart", "Return", "", "Escape", "", "");
        Assert.Equal(new[] { 0.5f, 0.25f, 0.75f }, new[] { "MainVolume", "EffectsVolume", "MusicVolume" }.Select(s => Get<Slider>(s).value));
        // Quit is invoked on the button directly instead of through a click line.
        Get<Button>("Quit").onClick.Invoke();
        Assert.True(Host.QuitRequested);

        Reach("Village");
        // 1300 steps is longer than the Village countdown runs, yet the scene stays Village, so
        // the pause holds its clock.
        Play("Escape", "", "1300");
        Assert.True(Find("ControlPanel").activeSelf);
        Assert.Equal("Village", Scene);
        Play("click=Restart", "Return", "", "4 W");
        Assert.True(Find("Player").transform.position.z > 0.5f);
        Play("Escape", "", "", "click=Menu");
        Assert.Equal("MainMenu", Scene);

        Reach("Level2");
        // Level2 also sits paused for 1300 steps. After resuming, MainText is empty and the player
        // still walks, so no time-out happened.
        Play("Escape", "", "1300", "Escape", "", "4 W");
        Assert.Equal("", Text("MainText"));
        Assert.True(Find("Player").transform.position.z > 0.5f);
    }

    [Fact]
    public void RightButtonOpensAndClosesDoorChestAndNote()
    {
        Reach("Village");
        // Twenty steps bring the player to z = 5, by the door, where the prompt appears.
        Play("20 W");
        Assert.Equal("Open the door (right click)", Text("Prompt"));
        Play("Mouse1", "");
        Assert.True(Get<Animator>("Door").GetBool("isOpen"));
        Assert.Equal("Close the door (right click)", Text("Prompt"));
        Assert.True(Printed("sound doorOpen at volume 1") && Printed("sound click at volume 1"));
        Play("Mouse1", "");
        Assert.False(Get<Animator>("Door").GetBool("isOpen"));
        Assert.True(Printed("sound doorClose at volume 1"));
        // Sixteen D steps, 4 units right, reach the chest. Thirty-two A steps then cross 8 units
        // left to the note.
        Play("16 D", "Mouse1", "");
        Assert.True(Get<Animator>("Chest").GetBool("isOpen") && Get<Animator>("ChestLid").GetBool("chestOpen"));
        Assert.Equal("Close the chest (right click)", Text("Prompt"));
        Play("32 A", "Mouse1");
        Assert.True(Find("NoteImage").activeSelf);
        Assert.Equal(Get<Note>("Note").noteTxt.text, Text("NoteText"));
        // Reading the note hides the Paper object and shows the note's text in NoteImage.
        Assert.False(Find("Paper").activeSelf);
        Assert.True(Printed("sound pageTurn at volume 1"));
    }

    [Fact]
    public void WalkingIntoTheNoteTriggerShowsTheNoteImage()
    {
        Reach("Village");
        Assert.False(Get<Image>("NoteImage").enabled);
        // Walking 4 units left and 5 forward into the trigger enables the image without any click.
        Play("16 A", "20 W");
        Assert.True(Get<Image>("NoteImage").enabled);
    }

    [Fact]
    public void SpeedBoostRunsThePlayerFastUntilItsTimeIsUp()
    {
        Reach("Level1");
        // Four S steps back the player to z = -1, where F and then a right click start the boost.
        Play("4 S", "F", "Mouse1", "");
        Assert.Equal("Speed Boost 01:00", Text("SpeedTimer"));
        Assert.Equal(15, Get<PlayerMotor>("Player").speed);
        Go("Village");
        // In Village the boost's timer is cut to one second before the boost is taken again.
        Get<SpeedBoost>("SpeedBoost").speedTimer = 1;
        Play("4 S", "F", "Mouse1", "");
        Assert.Equal("Speed Boost 00:01", Text("SpeedTimer"));
        // One boosted step goes from z = -1 to -0.25. That is 0.75, three times a walking step,
        // matching speed 15 against 5.
        Play("W");
        Assert.Equal(-0.25f, Find("Player").transform.position.z, 2);
        // Twenty steps, about a second, run the boost out, which clears its text and puts speed
        // back to 5.
        Play("20");
        Assert.Equal("", Text("SpeedTimer"));
        Assert.Equal(5, Get<PlayerMotor>("Player").speed);
    }

    [Fact]
    public void MouseWheelMovesTheSelectionThroughTheSlots()
    {
        Reach("Level1");
        // Scrolling down selects the empty second slot. The held cow is hidden, EmptyItem2 is
        // shown, and the Outline moves onto Slot2.
        Play("W", "F", "scroll=-1");
        Assert.False(Find("Cow").activeSelf);
        Assert.True(Find("EmptyItem2").activeSelf);
        Assert.Equal(Find("Slot2").transform.position, Find("Outline").transform.position);
        Play("scroll=1");
        Assert.True(Find("Cow").activeSelf);
        Assert.Equal(Find("Slot1").transform.position, Find("Outline").transform.position);
    }

    [Fact]
    public void BasketHoldsTheAnimalsPickedAndDropsThemWithIt()
    {
        Reach("Village");
        // Four A steps reach the basket, which F parents under BasketHolder. The basket is then
        // carried into Level2.
        Play("4 A", "F");
        Assert.Equal("BasketHolder", Find("Basket").transform.parent.name);
        Go("Level2");
        // All three animals are put at one spot in front of the player so a single F can reach
        // them.
        foreach (var animal in new[] { "Cow", "Pig", "Sheep" })
            Find(animal).transform.position = new Vector3(0, 1, 2);
        Play("F");
        var basket = Get<Basket>("Basket");
        // The basket takes only Pig and Sheep, each under its own parent, and leaves Cow
        // unparented.
        Assert.Equal(new[] { "Pig", "Sheep" }, basket.animalSlots.Select(a => a.name));
        Assert.NotSame(Find("Pig").transform.parent, Find("Sheep").transform.parent);
        Assert.Null(Find("Cow").transform.parent);
        // Q drops the basket, empties its list and frees the animals it held.
        Play("Q");
        Assert.Empty(basket.animalSlots);
        Assert.Null(Find("Basket").transform.parent);
        Assert.Null(Find("Pig").transform.parent);
    }

    [Fact]
    public void VillageCountsDownThenLoadsLevel2()
    {
        // Level1 is started but not played, and Host.Load jumps straight to Village.
        Start("Level1");
        Play("", "Return", "");
        Host.Load("Village");
        Play("");
        Assert.Equal("You made it! \n now take a look around.. \n quickly!\n (Press Enter)", Text("MainText"));
        // 1105 steps after Return leave five seconds on the Village clock. The 100 steps after
        // that end it and load Level2.
        Play("Return", "", "1105");
        Assert.Equal("You have 5 seconds! hurry up!", Text("MainText"));
        Play("100");
        Assert.Equal("Level2", Scene);
    }

    [Fact]
    public void FlamethrowerFiresPelletsWhileTheLeftButtonIsHeld()
    {
        Reach("Village");
        // Four D steps reach the flamethrower, which F puts in the Gun Container.
        Play("4 D", "F");
        Assert.Equal("Gun Container", Find("Flamethrower").transform.parent.name);
        // Three held steps fire three pellets, each moving at 30 along z. The Flame effect starts,
        // and after the button is released its last printed line ends in stop.
        Play("3 Mouse0", "");
        Assert.True(Printed("effect Flame play") && printed.Last(l => l.Contains("effect Flame")).EndsWith("stop"));
        var pellets = Host.Objects.Where(g => g.name == "Pellet(Clone)").ToList();
        Assert.Equal(3, pellets.Count);
        Assert.Equal(new Vector3(0, 0, 30), pellets[0].GetComponent<Rigidbody>().velocity);
        Play("100");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Pellet(Clone)");
        Play("Q");
        Assert.Null(Find("Flamethrower").transform.parent);
    }

    [Fact]
    public void Level2AnimalsWalkTowardTheVillageAndBurn()
    {
        Reach("Village");
        Play("4 D", "F");
        // Level2 is loaded directly with the flamethrower still held.
        Host.Load("Level2");
        Play("");
        Assert.Equal("Oh no! \n the animals made it closer to the village.. \n save the village! \n (press enter)", Text("MainText"));
        Play("Return", "", "200");
        Assert.True(Find("Cow").transform.position.z < 20);
        // Fire one step at a time, for at most forty steps, until the first kill is counted.
        for (int frame = 0; frame < 40 && Text("Counter") == "0"; frame++) Play("Mouse0");
        Assert.Equal("1", Text("Counter"));
        Assert.False(Find("Cow").activeSelf);
        Assert.True(Printed("effect Smoke(Clone) play"));
        // Firing for 100 more steps burns the remaining animals and loads Credits.
        Play("100 Mouse0");
        Assert.Equal("Credits", Scene);
    }

    [Fact]
    public void OnePlayerGoesThroughTheLevelsUntilTheCredits()
    {
        Reach("Village");
        var player = Find("Player");
        // The player lives in the DontDestroyOnLoad scene and is put back at (0, 0.5, 0) on each
        // level load.
        Assert.Equal("DontDestroyOnLoad", player.scene.name);
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        Play("20 W");
        Assert.Equal("Open the door (right click)", Text("Prompt"));
        Play("20 S", "4 D", "F");
        Go("Level2");
        // Assert.Same shows that Level2 gets the very same player object, still holding the
        // flamethrower.
        Assert.Same(player, Find("Player"));
        Assert.Equal(new Vector3(0, 0.5f, 0), player.transform.position);
        Assert.Equal("Gun Container", Find("Flamethrower").transform.parent.name);
        Host.Load("Credits");
        Play("");
        // Unity's overloaded == reports the destroyed player as null, because Credits removes both
        // it and the object tagged inventory.
        Assert.True(player == null);
        Assert.Null(GameObject.FindGameObjectWithTag("inventory"));
        // Escape still toggles the cursor lock in Credits.
        Play("Escape", "");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Play("Escape", "");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void PhoneValidatorFormatsDigitsAndRefusesLetters()
    {
        // Each digit is returned as accepted and the text is built into brackets, a space and a
        // dash. A letter returns the null character.
        var validator = new TMPro.TMP_PhoneNumberValidator();
        string text = "";
        int caret = 0;
        foreach (char digit in "5551234567")
            Assert.Equal(digit, validator.Validate(ref text, ref caret, digit));
        Assert.Equal("(555) 123-4567", text);
        Assert.Equal(0, validator.Validate(ref text, ref caret, 'a'));
    }
}
