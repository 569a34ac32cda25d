/*
 * Drives BattleJudge directly: all nine attack pairs, a pending judgement blocking a press, and
 * fever turning a draw into a win.
 */
using Xunit;

public class BattleTests
{
    [Fact]
    public void BattleJudgeRulesFeverAndPendingPress()
    {
        Game.Battle();
        var battle = Game.Find<BattleManagerSCR>("BattleManager");
        var enemy = Game.Enemy;
        int[,] judge = { { 2, 0, 1 }, { 1, 2, 0 }, { 0, 1, 2 } };   // [hero, enemy]: 0 win, 1 loss, 2 draw
        for (int hero = 0; hero < 3; hero++)
            for (int rival = 0; rival < 3; rival++)
            {
                battle.m_JudgeID = -1;
                enemy.m_AttackID = rival;
                battle.BattleJudge(hero);
                Assert.Equal(judge[hero, rival], battle.m_JudgeID);
            }

        // Not reset: the 2 left by the last pass stays, though attack 0 beats 1.
        enemy.m_AttackID = 1;
        battle.BattleJudge(0);
        Assert.Equal(2, battle.m_JudgeID);

        battle.m_JudgeID = -1;
        // In fever the enemy's attack is switched to 1, the one hero attack 0 beats.
        battle.m_ComboManagerSCR.m_FeverFlag = true;
        enemy.m_AttackID = 0;
        battle.BattleJudge(0);
        Assert.Equal((0, 1), (battle.m_JudgeID, enemy.m_AttackID));
    }
}
