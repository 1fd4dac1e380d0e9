// The game's jobs 1 to 17, on the scenes host/ builds, then the rules they rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// xUnit builds a new instance for each test and calls Dispose after it, so the error count is
/// checked once at the end of every test.
/// </summary>
public class GameTests : IDisposable
{
    // A script that threw fails the test, though Unity would log it and go on.
    public void Dispose()
    {
        Assert.Equal(0, EngineHost.Errors);
    }

    /// <summary>
    /// Both read static instances on each access rather than caching them, so they follow whatever
    /// run is current when the assert runs, even after a restart within the test.
    /// </summary>
    static GameManager Game { get { return GameManager.instance; } }
    static int Score { get { return ScoreManager.instance.ScoreCount; } }

    static GameObject Child(GameObject parent, string name)
    {
        // GetComponentsInChildren skips inactive objects by default, so only active descendants
        // are searched; First throws when none has the name, which fails the test.
        return parent.GetComponentsInChildren<Transform>().First(child => child.name == name).gameObject;
    }

    [Fact]
    public void Start_FillsTheBarWhileTheGameSceneLoadsAndKeepsDontDestroy()
    {
        Boot(loadGame: false);
        Slider bar = Get<Slider>("ProgressBar");
        // One frame, 1/60 s, must already move the bar above zero; the asserts then expect the
        // loading scene gone and the game scene's objects present.
        EngineHost.Step();
        Assert.True(bar.value > 0f);
        Assert.Null(Find("LoadScene"));
        Assert.NotNull(Find("GameManager"));
        Assert.NotNull(Find("DontDestroy"));
    }

    [Fact]
    public void FirstTap_HidesTheMenuHopsAndStartsTheCamera()
    {
        Boot();
        Assert.NotNull(Find("MenuCanvas"));
        Tap("TouchGUI");
        Assert.Null(Find("MenuCanvas"));
        Assert.Equal(1, Score);
        Assert.Equal("1", TextOf("Score"));
        // Assert.Equal with precision 2 rounds both values to two decimals, so z must round to
        // 86.60.
        Assert.Equal(86.6f, Where("PlayerParent").z, 2);
        Assert.True(Get<CameraMovement>("Main Camera").MoveCamera);
    }

    [Fact]
    public void Hops_MoveForwardBackAndSideways_AndTheCameraFollowsSideways()
    {
        Boot();
        Tap("TouchGUI");
        Tap("TouchGUI");
        // The second forward hop adds 6 to z: 86.6 + 6 = 92.6, and the score goes from 1 to 2.
        Assert.Equal(92.6f, Where("PlayerParent").z, 2);
        Assert.Equal(2, Score);
        // A drag of 200 straight down is a back hop: z goes back by 6 to 86.6 and the score drops
        // from 2 to 1.
        Drag("TouchGUI", 0f, -200f);
        Assert.Equal(86.6f, Where("PlayerParent").z, 2);
        Assert.Equal(1, Score);
        float cameraX = Where("Main Camera").x;
        // A leftward drag moves PlayerParent 5 in x, to 177.56, and the camera must follow by the
        // same 5, checked to one decimal.
        Drag("TouchGUI", -200f, 0f);
        Assert.Equal(177.56f, Where("PlayerParent").x, 2);
        Assert.Equal(cameraX - 5f, Where("Main Camera").x, 1);
        // The rightward drag moves x back by 5: 177.56 + 5 = 182.56.
        Drag("TouchGUI", 200f, 0f);
        Assert.Equal(182.56f, Where("PlayerParent").x, 2);
    }

    [Fact]
    public void Tree_StopsThatDirectionUntilUncollide()
    {
        Boot();
        Tap("TouchGUI");
        // After the hit on TreeFront, a forward tap must leave z at 86.6 and the score at 1.
        Collide("Player", "TreeFront");
        Tap("TouchGUI");
        Assert.Equal(86.6f, Where("PlayerParent").z, 2);
        Assert.Equal(1, Score);
        // Passing false sends OnCollisionExit, which lifts the block, so the next tap reaches
        // 92.6.
        EngineHost.Collide(Find("Player"), Find("TreeFront"), false);
        Tap("TouchGUI");
        Assert.Equal(92.6f, Where("PlayerParent").z, 2);
    }

    /// <summary>
    /// The rows bracket the swipe thresholds: straight down, 100 still reads Forward but 120 reads
    /// Backward; with 100 to the right, a rise of 80 reads Forward but 60 reads Right; 100 to the
    /// left reads Left.
    /// </summary>
    [Theory]
    [InlineData(0f, -100f, "Forward")]
    [InlineData(0f, -120f, "Backward")]
    [InlineData(100f, 80f, "Forward")]
    [InlineData(100f, 60f, "Right")]
    [InlineData(-100f, 0f, "Left")]
    public void Swipe_DirectionFollowsTheThresholds(float dx, float dy, string direction)
    {
        Boot();
        Tap("TouchGUI");
        Drag("TouchGUI", dx, dy);
        Assert.Equal(direction, Game.MovingDirection);
    }

    [Fact]
    public void BackHop_NeverTakesTheScoreBelowOne()
    {
        Boot();
        Tap("TouchGUI");
        Drag("TouchGUI", 0f, -200f);
        // The back hop from the first row lands at 86.6 − 6 = 80.6, yet the score stays at 1
        // instead of falling to 0.
        Assert.Equal(80.6f, Where("PlayerParent").z, 2);
        Assert.Equal(1, Score);
    }

    [Fact]
    public void HighScore_BlinksAndPlaysOnceWhenPassed()
    {
        Boot();
        // With TopScore at 1, the first tap only reaches it, so no blink; the second tap, score 2,
        // passes it and must blink and play the sound.
        PlayerPrefs.SetInt("TopScore", 1);
        Tap("TouchGUI");
        Assert.False(Get<Animator>("Score").GetBool("Blink"));
        Tap("TouchGUI");
        Assert.True(Get<Animator>("Score").GetBool("Blink"));
        Assert.True(Get<AudioSource>("HighScoreAudio").isPlaying);
        Assert.True(ScoreManager.instance.flag);
    }

    [Fact]
    public void CarSide_FlattensAndCarriesThePlayer_ThenTheMenuShowsTheNewRecord()
    {
        Boot();
        Tap("TouchGUI");
        Vector3 player = Where("Player");
        float cameraX = Where("Main Camera").x;
        Collide("Player", "SideCollider");
        // Half a second after the side hit, the player's z scale must be 0.1 and both player and
        // camera must have moved in x, while the result window is not yet up.
        EngineHost.Run(0.5f);
        Assert.Equal(0.1f, Find("Player").transform.localScale.z, 3);
        Assert.NotEqual(player.x, Where("Player").x, 1);
        Assert.NotEqual(cameraX, Where("Main Camera").x, 1);
        Assert.Null(Find("GUIWindow"));
        // By 1.6 s after the hit the window is up and the run's score of 1 is saved as the new
        // top, with Hopper as the character.
        EngineHost.Run(1.1f);
        Assert.NotNull(Find("GUIWindow"));
        Assert.Equal("New top 1", TextOf("TopScoreText"));
        Assert.Equal(1, PlayerPrefs.GetInt("TopScore"));
        Assert.Equal("Hopper", PlayerPrefs.GetString("HighCharacter"));
    }

    /// <summary>
    /// Each row names the object that gets the contact and the other side; the last value picks
    /// Collide over Enter, and every case must end the run the same way.
    /// </summary>
    [Theory]
    [InlineData("Player", "MidCollider", true)]
    [InlineData("Player", "Train", true)]
    [InlineData("Player", "Waters33/Water", true)]
    [InlineData("PlayerMaxPosTracker", "Player", false)]
    [InlineData("PlayerColliderExtra", "Left", true)]
    public void Death_EndsTheRunAndShowsTheGameOverWindow(string target, string other, bool collision)
    {
        Boot();
        Tap("TouchGUI");
        if (collision) Collide(target, other);
        else Enter(target, other);
        Assert.Equal("GUI", Game.CurrentWindowName);
        Assert.Null(Find("TouchGUI"));
        // 1.6 s after the death both the result window and the menu must be up.
        EngineHost.Run(1.6f);
        Assert.NotNull(Find("GUIWindow"));
        Assert.NotNull(Find("MenuCanvas"));
    }

    [Fact]
    public void Eagle_TakesAPlayerLeftBehindTheDriftingCamera()
    {
        Boot();
        Tap("TouchGUI");
        // With no input after the first hop, no eagle has come by 7 s; by 11 s the explosion is
        // there, the player is gone and the run is over.
        EngineHost.Run(7f);
        Assert.Null(Find("Eagle"));
        EngineHost.Run(4f);
        Assert.NotNull(Find("GroundExplosion"));
        Assert.Null(Find("Player"));
        Assert.Equal("GUI", Game.CurrentWindowName);
        EngineHost.Run(1.3f);
        Assert.NotNull(Find("GUIWindow"));
    }

    [Fact]
    public void PlayButton_AfterADeathStartsAFreshRun()
    {
        Boot();
        Tap("TouchGUI");
        Tap("TouchGUI");
        Collide("Player", "MidCollider");
        EngineHost.Run(2f);
        // GetChild throws if Env has fewer than four children; the row at index 3 is kept so the
        // restart can be shown to destroy it.
        GameObject oldRow = Find("Env").transform.GetChild(3).gameObject;
        Click("PlayButton");
        EngineHost.Run(0.3f);
        // Assert.False goes through Object's implicit bool, so the destroyed row counts as false
        // although the reference is still held.
        Assert.False(oldRow);
        Assert.True(Find("Env").transform.childCount >= 17);
        Assert.Equal(0, Score);
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal("GamePlay", Game.CurrentWindowName);
        // A fresh run puts PlayerParent back at z 80.89, not at the first run's 86.6.
        Assert.Equal(80.89f, Where("PlayerParent").z, 2);
        Assert.Null(Find("GUIWindow"));
        for (int hop = 0; hop < 4; hop++) Tap("TouchGUI", 0.5f);
        Assert.Equal(4, Score);
        // The camera must trail the player by 30.89 in z, compared to one decimal.
        Assert.Equal(Where("PlayerParent").z - 30.89f, Where("Main Camera").z, 1);
    }

    [Fact]
    public void Restart_CountsTimesPlayedUpToFourThenFromZero()
    {
        Boot();
        // Boot counts as the first play; three restarts then give 2, 3 and a wrap to 0, and a
        // fourth gives 1.
        Assert.Equal(1, PlayerPrefs.GetInt("TimesPlayed"));
        int[] expected = { 2, 3, 0, 1 };
        foreach (int times in expected)
        {
            MainEnvironment.instance.OnRestart();
            Assert.Equal(times, PlayerPrefs.GetInt("TimesPlayed"));
        }
    }

    [Fact]
    public void Environment_SpawnsRowsAndThePoolMovesARowForward()
    {
        Boot();
        Transform env = Find("Env").transform;
        // At least 17 rows are built, and at least one tree stands under a Trees object.
        Assert.True(env.childCount >= 17);
        Assert.True(EngineHost.Find("Trees/Tree").Count > 0);
        GameObject row = Find("Grass(Clone)");
        float z = row.transform.localPosition.z;
        Enter("ObjectPooling", "Grass(Clone)");
        // Entering ObjectPooling moves the row forward by zFactor, and zFactor must be positive,
        // so the row's z has grown.
        Assert.Equal(z + ObjectPooling.Instance.zFactor, row.transform.localPosition.z, 2);
        Assert.True(ObjectPooling.Instance.zFactor > 0);
    }

    [Fact]
    public void Traffic_SpawnsDrivesAndExpiresCars_TrainsSetTheLights_AndACarTakesTheSlowerSpeed()
    {
        Boot();
        EngineHost.Run(2f);
        GameObject[] cars = EngineHost.Find("Car(Clone)").ToArray();
        Assert.NotEmpty(cars);
        Vector3 at = cars[0].transform.position;
        EngineHost.Step();
        // One frame after the 2 s wait, the first car must have moved in x.
        Assert.NotEqual(at.x, cars[0].transform.position.x);
        Assert.Contains(EngineHost.Find("Train Traffic Lights"), lights => lights.GetComponent<Animator>().GetBool("Train"));

        // cars[1] throws unless at least two cars have spawned within the 2 s.
        CarController front = cars[0].GetComponent<CarController>(), other = cars[1].GetComponent<CarController>();
        float slower = Math.Min(front.Speed, other.Speed);
        // Car 0's Front entering car 1's SideCollider must leave both cars at the slower of their
        // two speeds.
        EngineHost.Trigger(Child(cars[0], "Front"), Child(cars[1], "SideCollider"), true);
        Assert.Equal(slower, front.Speed);
        Assert.Equal(slower, other.Speed);

        bool expired = false;
        // Up to 8.5 × 60 = 510 frames for car 0 to go inactive; the loop stops at the first frame
        // in which it does.
        for (int frame = 0; frame < 8.5f * 60 && !expired; frame++)
        {
            EngineHost.Step();
            expired = !cars[0].activeSelf;
        }
        Assert.True(expired);
    }

    [Fact]
    public void Pool_HandsOutItsCarsRoundRobin()
    {
        Boot();
        SpawnerController pool = SpawnerController.Instance;
        // N + 1 requests, N being PreloadedCountCars: the first N must all differ and the last
        // must repeat the first; with 3 cars the order is A, B, C, A.
        GameObject[] cars = Enumerable.Range(0, pool.PreloadedCountCars + 1).Select(i => pool.GetObject(SpawnerController.SpawnObjectType.Car)).ToArray();
        Assert.Equal(pool.PreloadedCountCars, cars.Distinct().Count());
        Assert.Same(cars[0], cars[pool.PreloadedCountCars]);
    }

    /// <summary>
    /// hops taps come before boarding; settledZ is the top of the allowed local z on the boat, 0.5
    /// for the raft and 0.005 for the others, and only the lily must not carry the player more than
    /// 1 in x in 0.5 s.
    /// </summary>
    [Theory]
    [InlineData("Log", true, 4, 0.005f)]
    [InlineData("LogOppo", true, 4, 0.005f)]
    [InlineData("Raft", true, 1, 0.5f)]
    [InlineData("Lily", false, 1, 0.005f)]
    public void Boat_CarriesThePlayerUntilTheNextHop(string boat, bool moves, int hops, float settledZ)
    {
        Boot();
        for (int i = 0; i < hops; i++) Tap("TouchGUI");
        Enter(boat, "Player");
        Assert.Equal("WaterBoat", Game.CurrentWindowName);
        Assert.Equal("DontCollideWithPlayer", Find(boat).transform.parent.tag);
        // Boarding reparents PlayerComponent under the boat itself.
        Assert.Same(Find(boat).transform, Find("PlayerComponent").transform.parent);
        float x = Where("Player").x;
        EngineHost.Run(0.5f);
        Assert.Equal(moves, Math.Abs(Where("Player").x - x) > 1f);
        // InRange is inclusive at both ends.
        Assert.InRange(Find("PlayerComponent").transform.localPosition.z, -0.4f, settledZ);
        Tap("TouchGUI", 0.1f);
        // Passing false sends OnTriggerExit; after it PlayerComponent must be back under
        // PlayerParent and the camera a root object again.
        EngineHost.Trigger(Find(boat), Find("Player"), false);
        Assert.Same(Find("PlayerParent").transform, Find("PlayerComponent").transform.parent);
        Assert.Null(Find("Main Camera").transform.parent);
        Assert.True(Get<CameraMovement>("Main Camera").MoveCamera);
        EngineHost.Run(2.5f);
        // 2.5 s after leaving, the boat's lane tag must be back to Untagged.
        Assert.Equal("Untagged", Find(boat).transform.parent.tag);
    }

    [Fact]
    public void Raft_HandsThePlayerAndTheCameraBackAtItsEnd()
    {
        Boot();
        Tap("TouchGUI");
        Enter("Raft", "Player");
        // After 8 s on the raft the player and camera must be handed back without any tap, and the
        // next tap must be an ordinary hop.
        EngineHost.Run(8f);
        Assert.Null(Find("Main Camera").transform.parent);
        Assert.Same(Find("PlayerParent").transform, Find("PlayerComponent").transform.parent);
        Tap("TouchGUI");
        Assert.Equal("GamePlay", Game.CurrentWindowName);
    }

    [Fact]
    public void WaterCubes_TagTheirLaneWhileCrossed()
    {
        Boot();
        Tap("TouchGUI");
        Enter("Waters33/Water/WaterCube", "Player");
        // Entering the cube tags its parent Water; 2.6 s after leaving, the tag must be Untagged
        // again.
        Assert.Equal("DontCollideWithPlayer", Find("Waters33/Water").tag);
        EngineHost.Trigger(Find("Waters33/Water/WaterCube"), Find("Player"), false);
        EngineHost.Run(2.6f);
        Assert.Equal("Untagged", Find("Waters33/Water").tag);
        Enter("WaterCube1", "Player");
        // WaterCube1 tags its parent's third child, index 2, and that tag must clear within 2.2 s
        // of leaving.
        Assert.Equal("DontCollideWithPlayer", Find("WaterCube1").transform.parent.GetChild(2).tag);
        EngineHost.Trigger(Find("WaterCube1"), Find("Player"), false);
        EngineHost.Run(2.2f);
        Assert.Equal("Untagged", Find("WaterCube1").transform.parent.GetChild(2).tag);
    }

    [Fact]
    public void Picker_BrowsesUnlocksWithAnAdOnlyOnlineAndPlaysTheChoice()
    {
        Boot();
        Click("EnableSellect");
        Assert.Equal("Hopper", TextOf("NameText"));
        // A drag of 250 to the left moves the picker one character, from Hopper to Frog.
        Drag("SellectCanvas", -250f, 0f);
        Assert.Equal("Frog", TextOf("NameText"));
        Assert.Equal("Locked", TextOf("UnlockedText"));
        Assert.Equal("Watch ad", TextOf("SelectButtonText"));
        EngineHost.SetOnline(false);
        // Offline, the ad button must leave Frog locked; the same click online unlocks it and
        // turns the button into Play.
        Click("SelectButton");
        Assert.Equal("Locked", TextOf("UnlockedText"));
        EngineHost.SetOnline(true);
        Click("SelectButton");
        Assert.Equal("Unlocked", TextOf("UnlockedText"));
        Assert.Equal("Play", Get<Image>("SelectButton").sprite.name);
        Assert.Equal("Play", TextOf("SelectButtonText"));
        Click("SelectButton");
        // One more frame runs before checking the saved choice and the spawned Frog model.
        EngineHost.Step();
        Assert.Equal("Frog", PlayerPrefs.GetString("CurrentCharacter"));
        Assert.NotNull(Find("Player/Frog(Clone)"));
        Assert.Null(Find("Player/Hopper(Clone)"));
        Assert.Null(Find("MenuCanvas"));
        Assert.Null(Find("SellectCanvas"));
    }

    [Fact]
    public void Picker_ClampsToTheFirstAndLastCharacter()
    {
        Boot();
        Click("EnableSellect");
        // Drags of 1000 either way must stop at the last character, Robot, and the first, Hopper,
        // which is unlocked.
        Drag("SellectCanvas", -1000f, 0f);
        Assert.Equal("Robot", TextOf("NameText"));
        Drag("SellectCanvas", 1000f, 0f);
        Assert.Equal("Hopper", TextOf("NameText"));
        Assert.Equal("Unlocked", TextOf("UnlockedText"));
    }

    [Fact]
    public void Menu_ShowsTheHighScoreCharacterBigAndTheCurrentOneOnTheButton()
    {
        Boot();
        PlayerPrefs.SetString("HighCharacter", "Duck");
        CharacterSellectController.Instance.EnableMenu();
        EngineHost.Step();
        Assert.NotNull(Find("CurrentCharacter/Duck(Clone)"));
        Assert.NotNull(Find("ButtonCharacter/Hopper(Clone)"));
        // Exactly one child under CurrentCharacter, so the Duck must replace the model shown
        // before, not be added beside it.
        Assert.Equal(1, Find("CurrentCharacter").transform.childCount);
    }

    [Fact]
    public void Sound_TogglesAndHoldsInTheNextRun_AndShutdownTrainsTurnsThemDown()
    {
        Boot();
        Click("AudioButton");
        Assert.True(AudioListener.pause);
        Assert.Equal("Set on", TextOf("AudioButton/AudioText"));
        Assert.Equal("Working", Get<Image>("AudioButton").sprite.name);
        // Quit writes PlayerPrefs to the data folder, and the second Boot is given Folder, so the
        // pause must come back from the saved setting.
        EngineHost.Quit();
        Boot(Folder);
        Assert.True(AudioListener.pause);
        Assert.Equal("Set on", TextOf("AudioButton/AudioText"));
        Click("AudioButton");
        Assert.False(AudioListener.pause);
        Assert.Equal("Set off", TextOf("AudioButton/AudioText"));

        EngineHost.Run(3f);
        Click("ShutdownTrains");
        EngineHost.Step();
        // Every train_tank source must be at volume 0.02; Assert.All also passes when no such
        // source exists.
        Assert.All(UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(source => source.name == "train_tank"), source => Assert.Equal(0.02f, source.volume));
    }

    [Fact]
    public void Coins_PrizeAfterFourAndAHalfSecondsAndCoinBox()
    {
        Boot();
        Click("PrizeWindow");
        EngineHost.Run(4.4f);
        // At 4.4 s the coins still read 0 and by 4.6 s the prize has landed, so it arrives between
        // them.
        Assert.Equal("0", TextOf("CoinText"));
        EngineHost.Run(0.2f);
        int prize = PrizeAndCoinManager.instance.Coin;
        Assert.Equal("You've earned " + prize + " Coins", TextOf("EarnedCoinText"));
        Assert.Equal(prize.ToString(), TextOf("CoinText"));
        Assert.Equal(prize, PlayerPrefs.GetInt("TotalCoins"));
        // The coin box adds exactly 1 coin to both the text and TotalCoins, and the box is then
        // gone.
        Click("CoinBoxCollected");
        Assert.True(Get<AudioSource>("CoinSnd").enabled);
        Assert.Equal((prize + 1).ToString(), TextOf("CoinText"));
        Assert.Equal(prize + 1, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Null(Find("CoinBox"));
    }

    [Fact]
    public void Prize_IsFiveToFourteenCoins()
    {
        Boot();
        for (int i = 0; i < 80; i++)
        {
            Click("PrizeWindow");
            EngineHost.Step();
        }
        // The 80 clicks run one frame apart; the wait is 4.5 − 80/60 s, about 3.17 s, which Run
        // rounds to 190 frames, and the next 80 frames sample the prize once each.
        EngineHost.Run(4.5f - 80f / 60f);
        var prizes = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 80; i++)
        {
            EngineHost.Step();
            prizes.Add(PrizeAndCoinManager.instance.Coin);
        }
        // Enumerable.Range(5, 10) is 5 to 14, so the sampled prizes must cover every value in that
        // range and no other.
        Assert.Equal(Enumerable.Range(5, 10), prizes.OrderBy(coin => coin));
    }

    [Fact]
    public void OldCharacterScreen_BrowsesAndUnlocksWithEnoughCoins()
    {
        Boot();
        Drag("CharacterGUI", -10f, 0f, -80f, 0f);
        Assert.Equal("Pig", TextOf("CharName"));
        Assert.NotNull(Find("Lock"));
        Assert.Equal("0.99 $ /", TextOf("UnlockText"));
        Assert.Equal("100 Coin", TextOf("UnlockText1"));
        Tap("PlayButtonChar");
        // With 0 coins the unlock must fail; with 150 it must succeed at a cost of 100, leaving
        // 150 − 100 = 50.
        Assert.Equal("Not Enough Coin", TextOf("NotEnoughCoin"));
        PlayerPrefs.SetInt("TotalCoins", 150);
        Tap("PlayButtonChar");
        Assert.Equal("Successfully Unlocked", TextOf("NotEnoughCoin"));
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("50", TextOf("CoinText"));
        Assert.Null(Find("Lock"));
        Drag("CharacterGUI", 10f, 0f, 80f, 0f);
        Assert.Equal("Chick", TextOf("CharName"));
        Tap("PlayButtonChar");
        Assert.Null(Find("CharacterGUI"));
        // Choosing Chick must close the screen and put the camera at x 214.6.
        Assert.Equal(214.6f, Where("Main Camera").x, 2);
    }

    [Fact]
    public void FreeGift_BlowsUpIntoThirtyOneCoins()
    {
        Boot();
        // The gift box must still be there at the end of the tap and gone 0.2 s later, replaced by
        // exactly 31 coins.
        Tap("FreeGift", 1.9f);
        Assert.NotNull(Find("GiftBox"));
        EngineHost.Run(0.2f);
        Assert.Null(Find("GiftBox"));
        Assert.Equal(31, EngineHost.Find("GiftCoin(Clone)").Count);
        Assert.NotNull(Find("GiftText"));
    }

    [Fact]
    public void Share_WritesAPngAndShowsThePhoto_AndANewTopScoreEnablesIt()
    {
        Boot();
        Tap("SaveButton", 0.1f);
        // Single throws unless the folder holds exactly one .png file; 137, 80, 78, 71 are the
        // first four bytes of the PNG signature.
        byte[] png = File.ReadAllBytes(Directory.GetFiles(Folder, "*.png").Single());
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.NotNull(Find("PhotoFrame"));
        EngineHost.Run(1.2f);
        Assert.True(Get<Animator>("PhotoFrame").enabled);
        Tap("TouchGUI");
        Click("ShowTopScore");
        // After one hop, showing the top score must read Top 1 and enable Share again.
        Assert.Equal("Top 1", TextOf("TopScore"));
        Assert.True(Get<Share>("SaveButton").enabled);
    }

    static string[] GuiParts()
    {
        // Find returns only active objects, so this lists the parts now shown under GUIWindow, and
        // an empty array means none.
        return new[] { "Top", "Mid", "Bottom" }.Where(part => Find("GUIWindow/" + part) != null).ToArray();
    }

    [Theory]
    [InlineData(false, 1f)]
    [InlineData(true, 3f)]
    public void Gui_ShowsItsPartsASecondAfterItOpens_OrThreeWithThePhotoUp(bool photo, float delay)
    {
        Boot();
        Tap("TouchGUI");
        if (photo) Tap("SaveButton", 0f);
        Collide("Player", "MidCollider");
        // The window opens 1.5 s after the hit, and the parts come delay seconds later; each case
        // checks 0.1 s before and 0.1 s after, so without the photo at 2.4 s (empty) and 2.6 s
        // (shown).
        EngineHost.Run(1.5f + delay - 0.1f);
        Assert.Empty(GuiParts());
        EngineHost.Run(0.2f);
        Assert.NotEmpty(GuiParts());
    }

    [Fact]
    public void Resize_ScalesTheFontByTheScreenWidth()
    {
        Boot();
        Assert.Equal(62, Get<GUIText>("CurrentScore").fontSize);
        EngineHost.SetScreen(1378, 1920);
        Click("Resize");
        // Widening the screen from 1080 to 1378 and resizing must double the font from 62 to 124.
        Assert.Equal(124, Get<GUIText>("CurrentScore").fontSize);
    }
}
