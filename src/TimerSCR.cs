/*
 * Runs the per-round countdown and grades the stop. It counts m_Timer down from m_TimerInit only
 * while no judgment and no hero attack are pending, the hero's animator is in Chara@Idle and the
 * enemy is idle, ticking at each whole second. When the timer reaches zero, it picks the hero's
 * attack from the enemy's and calls BattleJudge. Once BattleManagerSCR reports a judgment,
 * m_TimerInitFlag ensures the outcome is graded once into m_JudgeID for the animator and ScoreSCR.
 * The round length is then shortened or reset, and m_Timer restarts.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerSCR : MonoBehaviour {

    public Animator m_Animator;

    public int m_TimerLevel;
    public int m_TimerLevelCount;

    /// <summary>
    /// Awake overwrites this with 10.0 before any round starts.
    /// </summary>
    public float m_TimerInit = 9.99f;
    public float m_Timer;
    public float m_TimerOld;
    public float m_TimerTotal;

    /// <summary>
    /// Marks that the current round's judgment has been handled, so grading happens once per round.
    /// Each counting frame clears it, and grading sets it. It starts true, so nothing is graded
    /// before the first countdown.
    /// </summary>
    public bool m_TimerInitFlag;

    public Text m_Text;

    public EnemyManagerSCR m_EnemyManagerSCR;
    public HeroSCR m_HeroSCR;
    public BattleManagerSCR m_BattleManagerSCR;
    public AttackIcon_PlayerSCR m_AttackIcon_PlayerSCR;

    /// <summary>
    /// The grade passed to the animator's Begin and read by ScoreSCR: 0 for a whole-second stop, 1
    /// for a stop within 0.5 s of the start, and 4 for any other stop. It is 2 after a battle judge
    /// of 1, 3 after a battle judge of 2, and −1 while counting.
    /// </summary>
    public int m_JudgeID;

    public bool m_PauseFlag;

	// Use this for initialization
	void Awake ()
    {
        m_TimerLevel = 0;
        m_TimerLevelCount = 0;

        m_TimerInit = 10.0f;
        m_Timer = m_TimerInit;
        m_Text.text = m_Timer.ToString("N2");

        m_TimerInitFlag = true;
        m_JudgeID = -1;
    }

    // Use this for initialization
    void Start()
    {
        m_HeroSCR = GameObject.FindWithTag("Hero").GetComponent<HeroSCR>();
    }

    // Update is called once per frame
    void Update ()
    {
        // Nothing runs without a hero or while paused, so the timer stands still.
        if (m_HeroSCR == null || m_PauseFlag) { return; }

        if (m_BattleManagerSCR.m_JudgeID == -1 && m_HeroSCR.m_AttackID == -1)
        {
            if (m_HeroSCR.m_Animator.GetCurrentAnimatorStateInfo(0).IsName("Chara@Idle"))
            {
                m_TimerInitFlag = false;
                if (m_EnemyManagerSCR.m_EnemyIdleFlag)
                {
                    // True only on a round's first counting frame, since m_Timer was reset to
                    // exactly m_TimerInit.
                    if (m_Timer == m_TimerInit)
                    {
                        SoundManager.PlaySFX("SE_08");
                    }
                    m_Timer -= Time.deltaTime;

                    // Detects a whole-second crossing, e.g. 3.01 → 2.99 floors from 3 to 2. The
                    // step from 0.01 to a negative value also counts.
                    if (Mathf.FloorToInt(m_TimerOld) - Mathf.FloorToInt(m_Timer) == 1)
                    {
                        SoundManager.PlaySFX("SE_05");
                    }
                    m_TimerOld = m_Timer;

                    // Only counting frames add to the total that PlayDataManagerSCR stores as play
                    // time.
                    m_TimerTotal += Time.deltaTime;
                    if (m_Timer < 0)
                    {
                        m_Timer = 0;
                        // Timeout: enemy attack 0, 1 or 2 gives hero attack 1, 2 or 0; any other
                        // value leaves the hero's attack unchanged.
                        switch (m_EnemyManagerSCR.m_AttackID)
                        {
                            case 0:
                                m_HeroSCR.m_AttackID = 1;
                                break;
                            case 1:
                                m_HeroSCR.m_AttackID = 2;
                                break;
                            case 2:
                                m_HeroSCR.m_AttackID = 0;
                                break;
                        }
                        m_BattleManagerSCR.BattleJudge(m_HeroSCR.m_AttackID);
                        m_AttackIcon_PlayerSCR.SetIcon(m_HeroSCR.m_AttackID);
                    }
                }

                m_Text.text = m_Timer.ToString("f2");
                m_JudgeID = -1;
            }
            else
            {
                // Clears the animator's grade each frame; a branch below may set it again in the
                // same frame.
                m_Animator.SetInteger("Begin", -1);

                // A battle judge of 2 shows grade 3 without grading the stop or changing the
                // level.
                if (m_BattleManagerSCR.m_JudgeID == 2)
                {
                    m_TimerInitFlag = true;
                    m_JudgeID = 3;
                    m_Animator.SetInteger("Begin", m_JudgeID);
                }
                else
                {
                    if (!m_TimerInitFlag)
                    {
                        m_TimerInitFlag = true;
                        if (m_BattleManagerSCR.m_JudgeID == 0)
                        {
                            // Hundredths are truncated: 3.04 gives 304, and since 304 % 100 = 4 ≤
                            // 5, this is grade 0 with the timer snapped down to 3.
                            int wTimer = Mathf.FloorToInt(m_Timer * 100);
                            if (wTimer % 100 <= 5)  //MISS
                            {
                                SoundManager.PlaySFX("SE_02");

                                m_Timer = Mathf.FloorToInt(wTimer * 0.01f);
                                m_JudgeID = 0;

                                m_Animator.SetInteger("Begin", m_JudgeID);

                                m_Text.text = m_Timer.ToString("N2");
                            }
                            else
                            {
                                // For a stop not near a whole second, one less than 0.5 s after
                                // the start (e.g. 9.7 of 10) is grade 1; any later stop is grade
                                // 4.
                                if (m_TimerInit - m_Timer < 0.5f) //Perfect
                                {
                                    SoundManager.PlaySFX("SE_07");

                                    m_Timer = wTimer * 0.01f;
                                    m_JudgeID = 1;
                                    m_Animator.SetInteger("Begin", m_JudgeID);
                                }
                                else  //Good
                                {
                                    SoundManager.PlaySFX("SE_06");

                                    m_Timer = wTimer * 0.01f;
                                    m_JudgeID = 4;

                                    m_Animator.SetInteger("Begin", m_JudgeID);

                                    m_Text.text = m_Timer.ToString("f2");
                                }
                            }
                            m_TimerLevelCount++;
                            // The counter reaches 1 on every increment, so each judge-0 round
                            // raises m_TimerLevel by one.
                            if (m_TimerLevelCount >= 1)
                            {
                                m_TimerLevelCount = 0;
                                m_TimerLevel++;

                                // Round length falls one second per level, from 10 down to 1 at
                                // level 9. It then holds at 1 until level 21, after which it drops
                                // 0.1 s per level to a floor of 0.5 at level 25.
                                if (m_TimerInit > 1)
                                {
                                    m_TimerInit = 10 - 1 * m_TimerLevel;
                                }
                                else
                                {
                                    if (m_TimerLevel > 20)
                                    {
                                        m_TimerInit = 1 - 0.1f * (m_TimerLevel - 20);
                                        if (m_TimerInit < 0.5f)
                                        {
                                            m_TimerInit = 0.5f;
                                        }
                                    }
                                }
                            }
                        }
                        else if (m_BattleManagerSCR.m_JudgeID == 1)
                        {
                            // A battle judge of 1 is grade 2 and returns the round length to 10 at
                            // level 0.
                            m_JudgeID = 2;
                            m_Animator.SetInteger("Begin", m_JudgeID);
                            m_TimerLevelCount = 0;
                            m_TimerLevel = 0;
                            m_TimerInit = 10;
                        }

                        Debug.Log("Timer : " + m_Timer);

                        // The next round starts from the possibly new length, and the equality
                        // check above then plays the start sound.
                        m_Timer = m_TimerInit;
                    }
                }
            }
        }
        else
        {
            // Same grading as the Chara@Idle branch above, reached while a battle judgment or hero
            // attack is still set.
            m_Animator.SetInteger("Begin", -1);

            if (m_BattleManagerSCR.m_JudgeID == 2)
            {
                m_TimerInitFlag = true;
                m_JudgeID = 3;
                m_Animator.SetInteger("Begin", m_JudgeID);
            }
            else
            {
                if (!m_TimerInitFlag)
                {
                    m_TimerInitFlag = true;
                    // m_TimerInitFlag is set first, so whichever branch grades a round, this one
                    // or the Chara@Idle one, the other skips it.
                    if (m_BattleManagerSCR.m_JudgeID == 0)
                    {
                        int wTimer = Mathf.FloorToInt(m_Timer * 100);
                        if (wTimer % 100 <= 5)  //MISS
                        {
                            SoundManager.PlaySFX("SE_02");

                            m_Timer = Mathf.FloorToInt(wTimer * 0.01f);
                            m_JudgeID = 0;

                            m_Animator.SetInteger("Begin", m_JudgeID);

                            m_Text.text = m_Timer.ToString("N2");
                        }
                        else
                        {
                            if (m_TimerInit - m_Timer < 0.5f) //Perfect
                            {
                                SoundManager.PlaySFX("SE_07");

                                m_Timer = wTimer * 0.01f;
                                m_JudgeID = 1;
                                m_Animator.SetInteger("Begin", m_JudgeID);
                            }
                            else  //Good
                            {
                                SoundManager.PlaySFX("SE_06");

                                m_Timer = wTimer * 0.01f;
                                m_JudgeID = 4;

                                m_Animator.SetInteger("Begin", m_JudgeID);

                                m_Text.text = m_Timer.ToString("f2");
                            }
                        }
                        m_TimerLevelCount++;
                        if (m_TimerLevelCount >= 1)
                        {
                            m_TimerLevelCount = 0;
                            m_TimerLevel++;

                            if (m_TimerInit > 1)
                            {
                                m_TimerInit = 10 - 1 * m_TimerLevel;
                            }
                            else
                            {
                                if (m_TimerLevel > 20)
                                {
                                    m_TimerInit = 1 - 0.1f * (m_TimerLevel - 20);
                                    if (m_TimerInit < 0.5f)
                                    {
                                        m_TimerInit = 0.5f;
                                    }
                                }
                            }
                        }
                    }
                    else if (m_BattleManagerSCR.m_JudgeID == 1)
                    {
                        m_JudgeID = 2;
                        m_Animator.SetInteger("Begin", m_JudgeID);
                        m_TimerLevelCount = 0;
                        m_TimerLevel = 0;
                        m_TimerInit = 10;
                    }

                    Debug.Log("Timer : " + m_Timer);

                    m_Timer = m_TimerInit;
                }
            }
        }
    }
}
