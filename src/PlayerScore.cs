/*
 * Keeps the running total, the per-level score and the expected score for a level, shows them in
 * UI texts, saves the best total under the PlayerPrefs key "High Score", and runs an on-screen
 * clock.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScore : MonoBehaviour
{
    public Text m_CurrentPlayerScore;
    public Text m_HighScore;
    public Text m_Timer;
    public Text m_ExpectedScoreText;

    

        
    private int m_CurrentScore=0;
    private int m_ExpectedScore = 0;
    private int m_EachLevelScore = 0;
    /// <summary>
    /// The clock starts at one second, not zero.
    /// </summary>
    private float m_currentTime = 1f;
    void Start()
{
        m_CurrentPlayerScore.text = m_CurrentScore.ToString();
        if (!PlayerPrefs.HasKey("High Score"))
        {
            PlayerPrefs.SetInt("High Score", 0);
        }
        m_HighScore.text = PlayerPrefs.GetInt("High Score").ToString();
        
    }

private void Update()
{
     // Skipped when no timer text is assigned. Example: 3725 seconds shows as 01h : 02m : 05s.
     if (m_Timer) { 
            m_currentTime += Time.deltaTime;
            TimeSpan time = TimeSpan.FromSeconds(m_currentTime);
            string currentTime = string.Format("{0:D2}h : {1:D2}m : {2:D2}s",
            time.Hours,
            time.Minutes,
            time.Seconds);
            m_Timer.text = currentTime;
    }
    }
    void UpdateHighScore()
{
     if (this.m_CurrentScore > PlayerPrefs.GetInt("High Score"))
        {
            PlayerPrefs.SetInt("High Score", m_CurrentScore);
            m_HighScore.text = PlayerPrefs.GetInt("High Score").ToString();
        }
    }

    void UpdateCurrentScore()
{
    m_CurrentPlayerScore.text = m_CurrentScore.ToString();
    }

    /// <summary>
    /// Each scoring click raises both the total and the per-level score by one, then refreshes the
    /// shown total and, if it is beaten, the stored high score.
    /// </summary>
    public void IncreasePlayerScore()
    {
        m_CurrentScore++;
        m_EachLevelScore++;
        UpdateCurrentScore();
        UpdateHighScore();
    }
   public void Set_m_ExpectedScoreText(int expectedScore)
    {
        this.m_ExpectedScore = expectedScore;
        this.m_ExpectedScoreText.text = expectedScore.ToString();
    }

    public int Get_m_CurrentScore()
    {
        return this.m_CurrentScore;
    }

    public int Get_m_ExpectedScore()
    {
        return this.m_ExpectedScore;
    }

    public int Get_m_EachLevelScore()
    {
        return this.m_EachLevelScore;
    }

    /// <summary>
    /// Resets the per-level score to zero.
    /// </summary>
    public void Reset_m_EachLevelScore()
    {
        this.m_EachLevelScore = 0;
    }
}
