/*
 * Pins the numeric rules beneath the scenes by setting component fields directly and running
 * single frames: combo limits and fever, score multipliers, timer judgements and round lengths,
 * result rounding, best-combo saving, the character draw and the coin counter.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ComboResetsOnALossStopsAt99KeepsTheBestAndFreezesDuringFever()
    {
        Game.Battle();
        var combo = Game.Find<ComboManagerSCR>("ComboManager");
        // From 98, two wins stop at 99, which becomes the best; a loss resets only the current
        // count.
        combo.m_ComboNum = 98;
        combo.SetCombo(1);
        combo.SetCombo(1);
        Assert.Equal((99, 99), (combo.m_ComboNum, combo.m_ComboMax));
        combo.SetCombo(0);
        Assert.Equal((0, 99), (combo.m_ComboNum, combo.m_ComboMax));

        combo.m_ComboNum = 9;
        // Reaching 10 starts fever about a second later (not at 0.95 s, but by 1.05 s); a fever
        // win counts toward fever, not the combo.
        combo.SetCombo(1);
        Host.Wait(0.95);
        Assert.False(combo.m_FeverFlag);
        Host.Wait(0.1);
        Assert.True(combo.m_FeverFlag);
        combo.SetCombo(1);
        Assert.Equal((10, 1), (combo.m_ComboNum, combo.m_FeverCount));
    }

    [Fact]
    public void ScorePlusStacksComboJudgementAndFeverMultipliersAndTruncates()
    {
        Game.Start("_Main");
        var score = Game.Find<ScoreSCR>("Score");
        var combo = Game.Find<ComboManagerSCR>("ComboManager");
        var timer = Game.Timer;
        // Sets combo, timer judgement and fever, then returns the score gained by one ScorePlus.
        int Add(int points, int comboNum, int judge, bool fever = false)
        {
            (combo.m_ComboNum, timer.m_JudgeID, combo.m_FeverFlag) = (comboNum, judge, fever);
            int before = score.GetScore();
            score.ScorePlus(points);
            return score.GetScore() - before;
        }

        // Traced: 100 at combo 5 with Perfect and fever gives 1680; with no judgement, combo 1
        // adds 100 and combo 2 adds 11 for 10; judgement 0 gives 900 and 4 leaves 100.
        Assert.Equal(1680, Add(100, 5, 1, true));
        Host.Wait(1 / 60.0);
        Assert.Equal("169", Game.Text("Score"));
        Host.Wait(10 / 60.0);
        Assert.Equal("1,680", Game.Text("Score"));
        Assert.Equal(100, Add(100, 1, -1));
        Assert.Equal(11, Add(10, 2, -1));
        Assert.Equal(900, Add(100, 1, 0));
        Assert.Equal(100, Add(100, 1, 4));
    }

    [Fact]
    public void TimerJudgesByTheClockAndSetsTheRoundTimeByLevel()
    {
        Game.Start("_Main");
        Host.Wait(1 / 60.0);
        var timer = Game.Timer;
        var battle = Game.Find<BattleManagerSCR>("BattleManager");
        (int, float, int) Judge(int battleJudge, float time, float init = 10, int level = 0)
        {
            (timer.m_Timer, timer.m_TimerInit, timer.m_TimerLevel, timer.m_TimerInitFlag) = (time, init, level, false);
            battle.m_JudgeID = battleJudge;
            World.Frame();
            battle.m_JudgeID = -1;
            return (timer.m_JudgeID, timer.m_TimerInit, timer.m_TimerLevel);
        }

        // With a 10 s round: 7.055 is a Miss shown as 7.00, 7.065 Good, 9.55 Perfect and 9.45
        // Good; each win raises the level and cuts the round to 9.
        Assert.Equal((0, 9f, 1), Judge(0, 7.055f));
        Assert.Equal("7.00", Game.Text("Timer"));
        Assert.Equal((4, 9f, 1), Judge(0, 7.065f));
        Assert.Equal((1, 9f, 1), Judge(0, 9.55f));
        Assert.Equal((4, 9f, 1), Judge(0, 9.45f));
        // Round length after a win: 2 at level 8 falls to 1, 1 at level 9 stays 1, level 20 gives
        // 0.9, and 0.5 holds at level 29.
        Assert.Equal((4, 1f, 9), Judge(0, 1.37f, 2, 8));
        Assert.Equal((4, 1f, 10), Judge(0, 0.37f, 1, 9));
        Assert.Equal(0.9f, Judge(0, 0.37f, 1, 20).Item2, 4);
        Assert.Equal(0.5f, Judge(0, 0.27f, 0.5f, 29).Item2, 4);
        // A loss judges 2 and resets to 10 s and level 0; a draw judges 3, changes neither, and
        // leaves the clock at 3.37.
        Assert.Equal((2, 10f, 0), Judge(1, 3.37f, 5, 5));
        Assert.Equal((3, 5f, 5), Judge(2, 3.37f, 5, 5));
        Assert.Equal(3.37f, timer.m_Timer);
    }

    [Fact]
    public void ResultRoundsBonusesUpAndKeepsAHigherSavedHighScore()
    {
        Game.Start();
        Game.Save(("Score", 1001), ("HighScore", 5000), ("EnemyNum", 1), ("Combo", 0), ("PlayTime", 0));
        World.Load("_Result");
        Host.Wait(0.1);
        // 1% of 1001 is 10.01, shown rounded up to +11 for 1,012; the saved 5000 outranks it.
        Assert.Equal(("1,012", "5,000", "+11 (1%)"), (Game.Text("Score"), Game.Text("HighScore"), Game.Text("EnemyBonus")));
        Assert.Equal(5000, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void GameOverKeepsTheBestComboAcrossRuns()
    {
        Game.Start();
        PlayerPrefs.SetInt("MaxCombo", 7);
        foreach (var (runBest, saved) in new[] { (3, 7), (9, 9) })
        {
            World.Load("_Main");
            Host.Wait(1 / 60.0);
            // Setting lives to 0 ends the run within a frame; the saved best combo only rises: 3
            // keeps 7, while 9 replaces it.
            Game.Find<ComboManagerSCR>("ComboManager").m_ComboMax = runBest;
            Game.Hero.m_Life = 0;
            Host.Wait(1 / 60.0);
            Assert.Equal((runBest, saved), (PlayerPrefs.GetInt("Combo"), PlayerPrefs.GetInt("MaxCombo")));
        }
    }

    [Fact]
    public void CharacterDrawNeverGivesTheFirstAndNoSavedStringStartsOnIt()
    {
        Game.Start("_CharacterAdd");
        var draw = Game.Find<CharacterAddManagerSCR>("CharacterAddManager");
        var drawn = new HashSet<int>();
        for (int i = 0; i < 60; i++)
        {
            // The flag is cleared before each Begin; sixty draws yield exactly ids 1, 2 and 3,
            // never 0.
            draw.m_GetFlag = false;
            draw.Begin();
            drawn.Add(draw.m_GetCharacterID);
        }
        Assert.Equal(new HashSet<int> { 1, 2, 3 }, drawn);

        PlayerPrefs.DeleteAll();
        World.Load("_MainMenu");
        Host.Wait(1 / 60.0);
        Assert.Equal((0, 3), (Game.Find<CharacterNodeManagerSCR>("CharacterNodeManager").m_MyCharacter, Game.Animator("Node0").GetInteger("State")));
        Assert.True(Game.Shown("Window0") && !Game.Shown("Window1"));
        World.Load("_Main");
        Assert.Equal("Hero0(Clone)", Game.Hero.name);
    }

    [Fact]
    public void DrawCoinDisplayStepsByFiveTowardTheTotalBothWays()
    {
        Game.Start();
        PlayerPrefs.SetInt("Coin", 100);
        World.Load("_CharacterAdd");
        var draw = Game.Find<CharacterAddManagerSCR>("CharacterAddManager");
        // From 100 the label steps by 5 toward the total and stops on it: 105, 107, then down to
        // 93 as 102, 97, 93.
        draw.CoinPlus(7);
        var shown = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Host.Wait(1 / 60.0);
            shown.Add(Game.Text("Coin"));
        }
        draw.CoinPlus(-14);
        for (int i = 0; i < 4; i++)
        {
            Host.Wait(1 / 60.0);
            shown.Add(Game.Text("Coin"));
        }
        Assert.Equal(new[] { "105", "107", "107", "102", "97", "93", "93" }, shown);
    }
}
