/*
 * Plays the game end to end through Host presses and timed waits, covering title routing, the
 * battle countdown, round timer, outcomes and fever, pause, game over, result bonuses, the menus,
 * settings, sharing, ads and the character draw. Each test starts from Game.Start or Game.Battle,
 * which wipe saved preferences, so only what a test saves itself is present. Within a test, later
 * checks rely on the state that earlier presses and waits left behind.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    /// <summary>
    /// Outcome codes for Game.Attack, which presses Attack((enemy + 2 - outcome) % 3); against
    /// enemy attack 0 a win presses Attack2.
    /// </summary>
    const int Win = 0, Lose = 1, Draw = 2;

    [Fact]
    public void TitleGoesToFirstUntilARunIsSavedAndAppliesVolumes()
    {
        Game.Start();
        PlayerPrefs.SetFloat("VolumeSE", 0.3f);
        PlayerPrefs.SetFloat("VolumeBGM", 0.65f);
        World.Load("_Title");
        Assert.Equal((0.3f, 0.65f), (SoundManager.volumeSFX, SoundManager.volumeMusic));
        Host.Press("Tap");
        Host.Wait(0.6);
        Assert.Equal("_First", Application.loadedLevelName);
        // A saved Coin, even 0, sends the next tap to the main menu.
        PlayerPrefs.SetInt("Coin", 0);
        World.Load("_Title");
        Host.Press("Tap");
        Host.Wait(0.6);
        Assert.Equal("_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void FirstStartsTheBattleAfterHalfASecond()
    {
        Game.Start("_First");
        Host.Press("Start");
        Host.Wait(0.45);
        Assert.Equal("_First", Application.loadedLevelName);
        Host.Wait(0.1);
        Assert.Equal("_Main", Application.loadedLevelName);
    }

    [Fact]
    public void BattleCountsDownThenAnEnemyComesAndTheRoundTimerRuns()
    {
        Game.Start("_Main");
        Assert.Equal("10.00", Game.Text("Timer"));
        Host.Wait(0.1);
        Assert.Equal("3", Game.Text("GameStart"));
        Host.Wait(1);
        Assert.Equal("2", Game.Text("GameStart"));
        Assert.Null(GameObject.FindWithTag("Enemy"));
        Host.Wait(2.1);
        Assert.False(Game.Shown("GameStart"));
        Assert.NotNull(GameObject.FindWithTag("Enemy"));
        Host.Wait(1);
        // A second after the enemy arrives the clock is near 9; the range allows a few frames of
        // slack.
        Assert.InRange(Game.Timer.m_Timer, 8.8f, 9f);
        Assert.Equal(Game.Timer.m_Timer.ToString("f2"), Game.Text("Timer"));
    }

    [Fact]
    public void AttackWinScoresAndSpawnsTheNextEnemyLossCostsALifeDrawRechooses()
    {
        Game.Battle();
        var first = GameObject.FindWithTag("Enemy");
        // A first win scores 400, one combo and one coin, and replaces the enemy with a new one.
        Game.Attack(Win);
        Host.Wait(1.2);
        Assert.Equal("400", Game.Text("Score"));
        Assert.Equal(("1", "001"), (Game.Text("ComboManager"), Game.Text("CoinManager")));
        Assert.True(first == null && Game.Shown("Coin(Clone)") && Game.Shown("Effect_Break(Clone)"));
        Assert.NotNull(GameObject.FindWithTag("Enemy"));
        Assert.Equal(1, Game.Enemy.m_EnemyTotal);

        // A loss takes lives from 3 to 2 and resets the combo to 0.
        Game.Attack(Lose);
        Host.Wait(1);
        Assert.Equal((2, 2), (Game.Hero.m_Life, Game.Animator("HPBar").GetInteger("Life")));
        Assert.Equal("0", Game.Text("ComboManager"));

        Game.Attack(Draw);
        Host.Wait(0.1);
        // After a draw the attack is overwritten with -1, so a value back in 0..2 a second later
        // proves the enemy chose again; the judgement clears and no life is lost.
        Game.Enemy.m_AttackID = -1;
        Host.Wait(1);
        Assert.InRange(Game.Enemy.m_AttackID, 0, 2);
        Assert.Equal((-1, 2), (Game.Find<BattleManagerSCR>("BattleManager").m_JudgeID, Game.Hero.m_Life));

        Game.Attack(Win);
        Host.Wait(0.95);
        Game.Attack(Win);
        Host.Wait(2.5);
        var icons = Game.Find<AttackIcon_PlayerSCR>("AttackIcon_Player").m_IconObj;
        Assert.DoesNotContain(icons, icon => icon.activeSelf);
        Game.Hero.SetAttackID(1);
        Host.Wait(1.5);
        Assert.True(icons[1].activeSelf);
    }

    [Fact]
    public void TimerJudgesAWinAndShortensTheRoundAndPicksTheLosingAttackAtZero()
    {
        Game.Battle();
        // A win near the round's start is judged 1 (Perfect) and cuts the next round to 9 s; two
        // seconds later a win is judged 4 (Good) and cuts it to 8.
        Game.Attack(Win);
        Host.Wait(0.1);
        Assert.Equal((1, 9f), (Game.Timer.m_JudgeID, Game.Timer.m_TimerInit));   // Perfect
        Host.Wait(2);
        Game.Attack(Win);
        Host.Wait(0.1);
        Assert.Equal((4, 8f), (Game.Timer.m_JudgeID, Game.Timer.m_TimerInit));   // Good
        Host.Wait(1.5);
        // A clock of 5.03 s is judged 0 (Miss), and one frame later the label shows 5.00.
        Game.Timer.m_Timer = 5.03f;
        Game.Attack(Win);
        Host.Wait(1 / 60.0);
        Assert.Equal((0, "5.00"), (Game.Timer.m_JudgeID, Game.Text("Timer")));   // MISS
        Host.Wait(1.5);
        var enemy = Game.Enemy.m_AttackID;
        // When the clock runs out the icon shows (enemy + 1) % 3, the attack Game.Attack presses
        // to lose: enemy 0 gives icon 1; the round resets to 10 s.
        Game.Until(() => Game.Timer.m_JudgeID == 2);
        Assert.Equal((enemy + 1) % 3, Game.Find<AttackIcon_PlayerSCR>("AttackIcon_Player").m_ID);
        Assert.Equal(10f, Game.Timer.m_TimerInit);
        Host.Wait(1);
        Assert.Equal(2, Game.Hero.m_Life);
    }

    [Fact]
    public void EveryFifthWinStartsFeverAndTwoFeverWinsEndIt()
    {
        Game.Battle();
        var battle = Game.Find<BattleManagerSCR>("BattleManager");
        for (int i = 0; i < 5; i++)
        {
            // Five wins start fever: battle speed 1.2 and the looping fever track.
            Game.Attack(Win);
            Host.Wait(1.2);
        }
        Assert.Equal((1.2f, "BGM_Fever", true), (battle.m_BattleSpeed, SoundManager.music.name, SoundManager.loop));
        // In fever a losing press is still judged 0, a win; the hero keeps 3 lives and one fever
        // win is counted.
        Game.Attack(Lose);
        Assert.Equal(0, battle.m_JudgeID);
        Host.Wait(1.2);
        Assert.Equal((1, 3), (battle.m_ComboManagerSCR.m_FeverCount, Game.Hero.m_Life));
        // The draw press is won too; the second fever win ends fever, and the combo stays at 5
        // throughout.
        Game.Attack(Draw);
        Host.Wait(1.5);
        Assert.Equal((0.8f, "BGM_Battle", false), (battle.m_BattleSpeed, SoundManager.music.name, battle.m_ComboManagerSCR.m_FeverFlag));
        Assert.Equal("5", Game.Text("ComboManager"));
    }

    [Fact]
    public void PauseStopsTheTimerAndTheSoundUntilResume()
    {
        Game.Battle();
        Assert.True(Host.Press("Pause"));
        var shown = Game.Text("Timer");
        Host.Wait(1);
        Assert.Equal(shown, Game.Text("Timer"));
        Assert.True(SoundManager.paused);
        Host.Press("Resume");
        Host.Wait(1);
        Assert.NotEqual(shown, Game.Text("Timer"));
        Assert.False(SoundManager.paused);
    }

    [Fact]
    public void GameOverSavesTheRunAndLoadsTheResult()
    {
        Game.Start();
        // Coin is saved before _Main loads so the game over adds the run's coin to it.
        PlayerPrefs.SetInt("Coin", 50);
        World.Load("_Main");
        Host.Wait(3.2);
        Game.Attack(Win);
        Host.Wait(1.2);
        for (int i = 0; i < 3; i++)
        {
            Game.Attack(Lose);
            Host.Wait(1);
        }
        Assert.Null(Game.Hero);
        // Saved run: score 400, one enemy, combo and best combo 1, coins 50 + 1 = 51.
        var saved = new[] { "Score", "EnemyNum", "Combo", "MaxCombo", "Coin" }.Select(PlayerPrefs.GetInt);
        Assert.Equal(new[] { 400, 1, 1, 1, 51 }, saved);
        Assert.InRange(PlayerPrefs.GetInt("PlayTime"), 1, 200);
        Host.Wait(2.8);
        Assert.Equal("_Result", Application.loadedLevelName);
    }

    [Fact]
    public void ResultShowsTheBonusesRaisesTheHighScoreAndRanksIt()
    {
        Game.Start();
        // Traced: 12 enemies give 12% of 1000 = 120, combo 10 gives 10% = 100, and play time 1234
        // is added whole and shown as 12.4 s; 1000 + 120 + 100 + 1234 = 2454 replaces the high
        // score of 500.
        Game.Save(("Score", 1000), ("HighScore", 500), ("EnemyNum", 12), ("Combo", 10), ("PlayTime", 1234));
        World.Load("_Result");
        Host.Wait(0.1);
        var texts = new[] { "Score", "HighScore", "EnemyBonus", "ComboBonus", "TimeBonus" }.Select(Game.Text);
        Assert.Equal(new[] { "2,454", "2,454", "+120 (12%)", "+100 (10%)", "+1,234 (12.4s)" }, texts);
        Assert.Equal(2454, PlayerPrefs.GetInt("HighScore"));
        var appC = Game.Find<AppCAllSceneSCR>("AppCAllScene").appCCloud;
        // The leaderboard receives the base score 1000, not the total.
        Assert.Equal(1000, appC.Gamers.GetLeaderBoard(1658).Score);
        // These buttons are checked only by the console lines they print.
        var output = Game.Output(() => { Host.Press("Ranking"); Host.Press("CutIn"); });
        Assert.Contains("ranking view opens", output);
        Assert.Contains("cut-in ad view opens", output);
        Host.Press("Tap");
        Host.Wait(0.6);
        Assert.Equal("_MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void MainMenuCountsUpTheSavedFiguresAndJumpsWithTheFade()
    {
        Game.Start();
        // One frame in, each figure shows about a tenth of its target (1234 as 124, 5 as 01, 300
        // as 30); all arrive within 0.2 s more.
        Game.Save(("HighScore", 1234), ("MaxCombo", 5), ("Coin", 300));
        World.Load("_MainMenu");
        Host.Wait(1 / 60.0);
        Assert.Equal(("124", "01", "30"), (Game.Text("HighScore"), Game.Text("MaxCombo"), Game.Text("Coin")));
        Host.Wait(0.2);
        Assert.Equal(("1,234", "05", "300"), (Game.Text("HighScore"), Game.Text("MaxCombo"), Game.Text("Coin")));
        Host.Press("Play");
        Assert.True(Game.Shown("Fade"));
        Host.Wait(0.55);
        Assert.Equal("_Main", Application.loadedLevelName);
        World.Load("_MainMenu");
        Host.Press("Character");
        Host.Wait(0.55);
        Assert.Equal("_CharacterAdd", Application.loadedLevelName);
    }

    [Fact]
    public void RulesOpenOverTheMenuTurnPagesAndClose()
    {
        Game.Start("_MainMenu");
        Host.Press("Rule");
        Host.Wait(0.1);
        Assert.True(Game.Shown("RuleManager") && Game.Shown("MainMenuManager"));
        Assert.Equal("_MainMenu", Application.loadedLevelName);
        Host.Press("Next");
        Assert.Equal(1, Game.Animator("RuleManager").GetInteger("Begin"));
        Host.Press("Close");
        Host.Wait(0.55);
        Assert.False(Game.Shown("RuleManager") || Game.Shown("Next"));
        Assert.True(Game.Shown("MainMenuManager"));
    }

    [Fact]
    public void SoundSettingsStepTheVolumesSaveAndApplyThem()
    {
        Game.Start("_MainMenu");
        Host.Press("Settings");
        Assert.Equal("SE_08", SoundManager.lastSFX);
        // Each BGM press steps the music volume through 0.65, 0.3 and 0, then back to 1, saving
        // it, applying it and showing it on the BGM animator.
        foreach (var step in new[] { 0.65f, 0.3f, 0f, 1f })
        {
            Host.Press("BGM");
            Host.Wait(1 / 60.0);
            Assert.Equal(step, PlayerPrefs.GetFloat("VolumeBGM"), 3);
            Assert.Equal(step, SoundManager.volumeMusic, 3);
            Assert.Equal(step, Game.Animator("BGM").GetFloat("Volume"), 3);
        }
        Host.Press("SE");
        Assert.Equal(0.65f, PlayerPrefs.GetFloat("VolumeSE"), 3);
        Assert.Equal(0.65f, SoundManager.volumeSFX, 3);
        Host.Press("SettingsClose");
        Assert.Equal("SE_04", SoundManager.lastSFX);
    }

    [Fact]
    public void ShareWritesARealPngAndSharesTheHighScore()
    {
        Game.Start();
        PlayerPrefs.SetInt("HighScore", 1234);
        World.Load("_MainMenu");
        File.Delete("screenShot.png");
        var output = Game.Output(() => { Host.Press("Share"); Host.Wait(1 / 60.0); });
        Assert.Contains("HIGH SCORE 1,234pt #InstantHeros | image: screenShot.png", output);
        var png = File.ReadAllBytes("screenShot.png");
        Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
        var pixels = new MemoryStream();
        // Offset 41 skips the 8-byte signature, the 25-byte IHDR chunk and the IDAT length and
        // type, and the last 12 bytes, the IEND chunk, are dropped; this relies on a single IDAT
        // chunk.
        new ZLibStream(new MemoryStream(png, 41, png.Length - 41 - 12), CompressionMode.Decompress).CopyTo(pixels);
        // Each row is one filter byte plus three bytes per RGB pixel: height * (1 + 3 * width).
        Assert.Equal(Screen.height * (1 + Screen.width * 3), pixels.Length);
    }

    [Fact]
    public void MenuOffersARewardedAdAboutOneVisitInFiveAndAFinishedViewPays()
    {
        Game.Start();
        int offers = 0;
        for (int i = 0; i < 200; i++)
        {
            World.Load("_MainMenu");
            Host.Wait(1 / 60.0);
            if (Game.Animator("UnityAdsPanel").GetBool("Begin")) offers++;
        }
        // At one in five, 200 visits average 40 offers; 15 to 70 leaves room for chance.
        Assert.InRange(offers, 15, 70);
        // A finished ad pays 100 into an empty save, and the menu label catches up within 0.2 s.
        Host.Press("Ads");
        Assert.Equal(100, PlayerPrefs.GetInt("Coin"));
        Assert.True(Game.Animator("UnityAdsPanel").GetBool("End"));
        Host.Wait(0.2);
        Assert.Equal("100", Game.Text("Coin"));
    }

    [Fact]
    public void CharacterDrawSpendsCoinsAndRevealsANewOrOwnedCharacter()
    {
        Game.Start();
        PlayerPrefs.SetInt("Coin", 50);
        World.Load("_MainMenu");
        World.Load("_CharacterAdd");
        Host.Wait(1 / 60.0);
        // Fifty coins leave the draw's Start hidden; an ad adds 100 and reveals it.
        Assert.False(Game.Shown("Start"));
        Host.Press("Ads");
        Host.Wait(1 / 60.0);
        Assert.True(Game.Shown("Start") && Game.Shown("Plus100"));
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Host.Wait(0.5);
        Host.Press("Start");
        var id = Game.Find<CharacterAddManagerSCR>("CharacterAddManager").m_GetCharacterID;
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        // A draw spends 100 and marks the drawn slot 1: id 2 turns 3000 into 3010.
        Assert.Equal("3000".Remove(id, 1).Insert(id, "1"), PlayerPrefs.GetString("Character"));
        Host.Wait(1 / 60.0);
        Assert.Equal("145", Game.Text("Coin"));
        Host.Wait(3);
        Assert.True(Game.Shown("Character" + id) && Game.Shown("NewCharacter") && !Game.Shown("ThankYou"));

        // With every slot owned, a draw shows the thank-you screen and leaves the string
        // unchanged.
        PlayerPrefs.SetString("Character", "3111");
        PlayerPrefs.SetInt("Coin", 100);
        Host.Press("Again");
        Host.Wait(0.55);
        Host.Press("Start");
        Host.Wait(3.05);
        Assert.True(Game.Shown("ThankYou") && !Game.Shown("NewCharacter"));
        Assert.Equal("3111", PlayerPrefs.GetString("Character"));
    }

    [Fact]
    public void CharacterChoiceShowsItsWindowAndSpawnsThatHero()
    {
        Game.Start();
        PlayerPrefs.SetString("Character", "3010");
        World.Load("_MainMenu");
        // Choosing node 2 turns 3010 into 2030: the chosen slot becomes 3 and the previously
        // chosen one 2.
        Host.Press("Node2");
        Assert.Equal("2030", PlayerPrefs.GetString("Character"));
        Assert.True(Game.Shown("Window2") && !Game.Shown("Window0"));
        Host.Wait(1 / 60.0);
        Assert.Equal(3, Game.Animator("Node2").GetInteger("State"));
        World.Load("_Main");
        Assert.Equal("Hero2(Clone)", Game.Hero.name);
    }

    [Fact]
    public void BannersShowInBattleAndResultOnlyAndEndOnQuit()
    {
        Game.Start();
        // Banners show in battle and result only; quitting ends them.
        foreach (var (level, shown) in new[] { ("_Main", true), ("_MainMenu", false), ("_Result", true) })
        {
            World.Load(level);
            Host.Wait(1 / 60.0);
            Assert.Equal(shown, ADGUnitySDK.shown);
        }
        Assert.Contains("[banner] finished", Game.Output(World.Quit));
        Assert.False(ADGUnitySDK.shown);
    }

    [Fact]
    public void CircleButtonTakesPressesWithinItsRadiusAndGraphicCastBuildsNoMesh()
    {
        Game.Battle();
        // A press at (236, 60) is refused and judges nothing; one at (160, 134) is taken.
        Assert.False(Host.Press("Attack1", new Vector2(160 + 76, 60)));
        Assert.Equal(-1, Game.Find<BattleManagerSCR>("BattleManager").m_JudgeID);
        Assert.True(Host.Press("Attack1", new Vector2(160, 60 + 74)));
        World.Load("_Title");
        Host.Wait(1 / 60.0);
        Assert.Empty(Game.Find<GraphicCast>("Tap").vertices);
        Assert.True(Host.Press("Tap"));
    }

    [Fact]
    public void EffectsLaunchTheSandGlassAndGoInTime()
    {
        Game.Battle();
        Game.Attack(Win);
        Game.Until(() => Game.Shown("Effect_Break(Clone)"));
        Host.Wait(1 / 60.0);
        Assert.InRange(Game.Find<Rigidbody>("SandGlass").velocity.y, 2f, 3f);
        // Counted from the break effect's appearance: the coin is gone by about 1.07 s, the sand
        // glass by 3.07 s and the effect itself by 5.02 s.
        Host.Wait(0.95);
        Assert.True(Game.Shown("Coin(Clone)"));
        Host.Wait(0.1);
        Assert.False(Game.Shown("Coin(Clone)"));
        Host.Wait(2);
        Assert.False(Game.Shown("SandGlass"));
        Host.Wait(1.85);
        Assert.True(Game.Shown("Effect_Break(Clone)"));
        Host.Wait(0.1);
        Assert.False(Game.Shown("Effect_Break(Clone)"));
    }
}
