/*
 * Drives the Menu scene through Play's helpers and checks, against PlayerPrefs and the shown
 * texts, the car, character and bonus shops, the five-place record board, the scene buttons, the
 * camera views and the music object. Each test begins with Load, which clears PlayerPrefs and sets
 * only the ints it is given, so no saved state carries between tests. Clicks given a frame count
 * step the engine afterwards so the texts refresh before they are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void CarShop_BrowsesBuysSelectsAndTurnsTheShownCar()
    {
        // The shops spend the saved Score, so 1000 pays for the 500 car below and leaves 500.
        Load("Menu", ("Score", 1000));
        Click("Car Shop", "Next", 1);
        Assert.Equal(new[] { "Templa", "62", "80", "50", "500", "Available", "Buy" },
            new[] { "Name", "Speed", "Control", "Nitro", "Cost", "Status", "Button" }.Select(t => Text("Car Shop/" + t)));

        // Buying takes 500 from 1000, marks this car as current and saves its index as Pur along
        // with its three stats.
        Click("Car Shop", "Buy", 1);
        Assert.Equal("500", Text("Car Shop/Money"));
        Assert.Equal("Current", Text("Car Shop/Status"));
        Assert.Equal(new[] { 500, 1, 62, 80, 50 }, new[] { "Score", "Pur", "ShopSpeed", "ShopControl", "ShopNitro" }.Select(PlayerPrefs.GetInt));

        // Reselecting the first car charges nothing: Score stays 500 while Pur and the stats
        // switch to that car's 0, 50, 50, 40.
        Click("Car Shop", "Previous", 1);
        Click("Car Shop", "Buy", 1);
        Assert.Equal(new[] { 500, 0, 50, 50, 40 }, new[] { "Score", "Pur", "ShopSpeed", "ShopControl", "ShopNitro" }.Select(PlayerPrefs.GetInt));

        // A drag on the right half of the screen turns the shown car; one on the left half does not.
        Transform car = Find("Car Shop/Items/Car 1(Clone)").transform;
        Drag(300, 300, 200, 300);
        Assert.Equal(0, car.localEulerAngles.y, 1);
        // The 100-pixel move to the left ends with the car at 100 degrees about y.
        Drag(1000, 300, 900, 300);
        Assert.Equal(100, car.localEulerAngles.y, 1);
    }

    /// <summary>
    /// Presses at the start point for one frame, moves to the end point for two held frames and
    /// releases on a further frame, so the scripts see the press, the move and the release in
    /// separate frames.
    /// </summary>
    static void Drag(float x0, float y0, float x1, float y1)
    {
        Input.mousePosition = new Vector3(x0, y0, 0);
        Input.SetMouseButton(true);
        Engine.Step(1);
        Input.mousePosition = new Vector3(x1, y1, 0);
        Engine.Step(2);
        Input.SetMouseButton(false);
        Engine.Step(1);
    }

    [Fact]
    public void CarShop_PurchaseSurvivesALoadOfGameAndMenu()
    {
        // These clicks run back to back with no frame between them; the purchase must still be
        // saved when Game and Menu are reloaded.
        Load("Menu", ("Score", 1000));
        Click("Car Shop", "Next");
        Click("Car Shop", "Buy");
        Click("Car Shop", "Previous");
        Click("Car Shop", "Buy");
        Reload("Game");
        Reload("Menu");
        // After the reloads the second car shows as Bought, and selecting it again leaves Score at
        // 500 from the single earlier purchase.
        Click("Car Shop", "Next", 1);
        Assert.Equal("Bought", Text("Car Shop/Status"));
        Click("Car Shop", "Buy", 1);
        Assert.Equal(500, PlayerPrefs.GetInt("Score"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pur"));
        Assert.Equal("Current", Text("Car Shop/Status"));
    }

    [Fact]
    public void Shops_RefuseWhenMoneyIsShortOrTheItemIsLocked()
    {
        // 499 is one short of the 500 car, so the Buy click changes neither money, status nor Pur.
        Load("Menu", ("Score", 499));
        Click("Car Shop", "Next");
        Click("Car Shop", "Buy", 1);
        Assert.Equal("499", Text("Car Shop/Money"));
        Assert.Equal("Available", Text("Car Shop/Status"));
        Assert.Equal(0, PlayerPrefs.GetInt("Pur"));

        // The third car and item unlock at a saved score of 100.
        Load("Menu", ("Score", 60));
        Click("Car Shop", "Next");
        Click("Car Shop", "Next");
        Click("Player Shop", "Next");
        Click("Player Shop", "Next", 1);
        Assert.Equal(new[] { "Not Available", "Not Available" }, new[] { "Car Shop/Status", "Player Shop/Status" }.Select(Text));

        // Browsing reads the locks back from DataBase.
        Load("Menu", ("Score", 5000));
        // The locks are written after Load, so the third character stays locked though 5000 could
        // pay for it.
        DataBase.SetBoolArray(new[] { true, true, false, false, false, false }, "BuyAvalible1");
        Click("Player Shop", "Next");
        Click("Player Shop", "Next");
        Click("Player Shop", "Buy", 1);
        Assert.Equal("Not Available", Text("Player Shop/Status"));
        Assert.True(Find("Player Shop/Lock").active);
        Assert.Equal("5000", Text("Player Shop/Money"));
        Assert.Equal(0, PlayerPrefs.GetInt("Pur1"));
    }

    [Fact]
    public void CharacterShop_BuysWithItsOwnKeys()
    {
        Load("Menu", ("Score", 1000));
        Click("Player Shop", "Next");
        // 1000 minus the 700 cost leaves 300; the choice is saved as Pur1 and index 1 is marked in
        // BuyStatus1, leaving the car shop's Pur at 0.
        Click("Player Shop", "Buy", 1);
        Assert.Equal("700", Text("Player Shop/Cost"));
        Assert.Equal("300", Text("Player Shop/Money"));
        Assert.Equal("Current", Text("Player Shop/Status"));
        Assert.Equal(1, PlayerPrefs.GetInt("Pur1"));
        Assert.Equal(new[] { true, true, false, false, false, false }, DataBase.GetBoolArray("BuyStatus1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Pur"));
    }

    [Fact]
    public void CharacterShop_NinePreviousPressesOnTheFirstItemGiveAThousandPerBuyUntilShopEnd()
    {
        // With no Score saved the money starts at 0; a buy after eight Previous presses adds
        // nothing, after the ninth each buy adds 1000, and ShopEnd stops that.
        Load("Menu");
        for (int i = 0; i < 8; i++)
            Click("Player Shop", "Previous");
        Click("Player Shop", "Buy");
        Assert.Equal(0, PlayerPrefs.GetInt("Score"));
        Click("Player Shop", "Previous");
        Click("Player Shop", "Buy");
        Click("Player Shop", "Buy", 1);
        Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
        Assert.Equal("2000", Text("Player Shop/Money"));
        Click("Player Shop", "ShopEnd");
        Click("Player Shop", "Buy");
        Assert.Equal(2000, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void BonusShop_BuysStockWithTheMoneyAndRefusesWhenShort()
    {
        // 250 pays for one speed and one magnet together and leaves 0, so the next SpeedBuy is
        // refused.
        Load("Menu", ("Score", 250));
        Click("Bonus Shop", "SpeedBuy");
        Click("Bonus Shop", "MagnetBuy", 1);
        Assert.Equal(new[] { "0", "1", "1" }, new[] { "Money", "Speed Stock", "Magnet Stock" }.Select(t => Text("Bonus Shop/" + t)));
        Assert.Equal(new[] { 0, 1, 1 }, new[] { "Score", "SpeedAmount", "MagnetAmount" }.Select(PlayerPrefs.GetInt));
        Click("Bonus Shop", "SpeedBuy", 1);
        Assert.Equal("1", Text("Bonus Shop/Speed Stock"));
        Assert.Equal(1, PlayerPrefs.GetInt("SpeedAmount"));
    }

    static readonly string[] Board = { "Score1", "Score2", "Score3", "Score4", "Score5" };

    /// <summary>
    /// Loads a board of 50, 40, 30, 20, 10 with the given last Score, runs the extra frames and
    /// reads the five shown places as ints.
    /// </summary>
    static int[] Records(int score, int frames)
    {
        Load("Menu", ("Score1", 50), ("Score2", 40), ("Score3", 30), ("Score4", 20), ("Score5", 10), ("Score", score));
        Engine.Step(frames);
        return new[] { "1st", "2nd", "3rd", "4th", "5th" }.Select(t => int.Parse(Text("Records/" + t))).ToArray();
    }

    [Fact]
    public void Records_ShowTheTopFiveWithTheLastScorePutInItsPlaceOnce()
    {
        // 35 goes between 40 and 30 and pushes 10 off; the ten frames check it is not put in
        // again.
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, Records(35, 10));
        Assert.Equal(new[] { 50, 40, 35, 30, 20 }, Board.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void Records_InsertAtEachPlaceAndDropAScoreBelowTheFifth()
    {
        Assert.Equal(new[] { 60, 50, 40, 30, 20 }, Records(60, 1));
        Assert.Equal(new[] { 50, 45, 40, 30, 20 }, Records(45, 1));
        Assert.Equal(new[] { 50, 40, 30, 25, 20 }, Records(25, 1));
        Assert.Equal(new[] { 50, 40, 30, 20, 15 }, Records(15, 1));
        // 5 is below the fifth place of 10, so the board stays as loaded.
        Assert.Equal(new[] { 50, 40, 30, 20, 10 }, Records(5, 1));
    }

    [Fact]
    public void SceneButtons_ShowTheAdSetTheMenuStateLoadTheSceneAndRecordTheScore()
    {
        Load("Menu", ("Score1", 90), ("Score2", 80), ("Score3", 50), ("Score4", 30), ("Score5", 10), ("Score", 0));
        // The load ran with Score 0, below the board; 70 is set afterwards so that the Play button
        // itself records it in third place.
        PlayerPrefs.SetInt("Score", 70);
        // Output captures the console while the click loads Game, where Generator exists and Car
        // Shop does not.
        string said = Output(() => Click("Play", "Click"));
        Assert.Contains("AdsManager: a fullscreen ad would show here", said);
        Assert.NotNull(Find("Generator"));
        Assert.Null(Find("Car Shop"));
        Assert.Equal(new[] { 90, 80, 70, 50, 30 }, Board.Select(PlayerPrefs.GetInt));

        // MenuState is cleared first so the check below shows the Menu button setting it.
        MApplication.MenuState = Constants.MenuState.None;
        Click("UI/Menu", "Click", 1);
        Assert.Equal(Constants.MenuState.MainMenu, MApplication.MenuState);
        Assert.NotNull(Find("Car Shop"));
        // The same score is not put on the board again, neither by the button nor by Records.
        Assert.Equal(new[] { 90, 80, 70, 50, 30 }, Board.Select(PlayerPrefs.GetInt));
    }

    [Fact]
    public void MenuCamera_EasesToEachViewsPlaceAndAngle()
    {
        Load("Menu");
        Transform cam = Find("Main Camera").transform;
        // Each view gets 100 frames so the eased move has settled before being checked.
        Click("Main Camera", "ToBoard", 100);
        Assert.Equal(565.24f, cam.position.z, 1);
        Assert.Equal(6.6f, cam.localEulerAngles.x, 1);
        Click("Main Camera", "ToBonus", 100);
        Assert.Equal(388.6f, cam.position.x, 1);
        Assert.Equal(270, cam.localEulerAngles.y, 1);
        Click("Main Camera", "ToPlayer", 100);
        Assert.Equal(420.6f, cam.position.x, 1);
        Click("Main Camera", "MainMenu", 100);
        Assert.Equal(400, cam.position.z, 1);

        Click("Main Camera", "ToShop", 100);
        Assert.Equal(438.6f, cam.position.x, 1);

        // MenuManager's ToShop moves its own camera.
        Click("Menu Manager", "ToShop", 1000);
        Assert.Equal(-1023.1f, Find("Menu Manager").transform.position.x, 0);
    }

    [Fact]
    public void Music_OneCopyLivesAcrossLoadsAtTheMusicVolumeAndTheRaceMusicStartsOnce()
    {
        Load("Menu");
        GameObject music = Find("Music");
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Reload("Game");
        Reload("Menu");
        // After Game and Menu loads the first Music object is still the only active one by that
        // name.
        Assert.Same(music, Assert.Single(Named("Music")));
        SoundManager.instance.SetMusicValue(0.3f);
        Assert.Equal(0.3f, music.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, SoundManager.instance.GetMusicValue());

        // With flagFirstPlay set, the first Game load starts the race music and the next one does
        // not.
        GameMusic.flagFirstPlay = true;
        Reload("Game");
        Assert.True(Get<AudioSource>("Game Music").isPlaying);
        Reload("Game");
        Assert.False(Get<AudioSource>("Game Music").isPlaying);
    }
}
