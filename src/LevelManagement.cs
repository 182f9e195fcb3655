/*
 * Drives level progression. On start it spawns a board through StarManagement. Each frame it
 * compares PlayerScore's per-level score with the expected score. Once no star has a matching
 * neighbour left, it either shows the congratulation window at level 7, or clears the board and
 * advances. Clearing runs RemoveStars in timed waves by colour, while GoToNextLevel resets the
 * per-level score, plays the level message and asks for a new board after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelManagement : MonoBehaviour
{
    public Text m_LevelText;
    public Text m_LevelCompleteMessageText;
    public GameObject m_Exploition;
    public GameObject m_CongragulationWindow;
    public GameObject m_YourScoreWindow;
    
    /// <summary>
    /// Starts at 1 and is raised only by Set_m_LevelText; the level-7 checks in Update and
    /// GoToNextLevel compare against it.
    /// </summary>
    private int m_level = 1;
    private PlayerScore m_playerScore;
    private StarManagement m_StarManagement;
    private Animator m_LevelCompletedAnimator;
    private Star m_Star;
    // Start is called before the first frame update
    void Start()
    {
        // StarManagement must sit on the same GameObject, since GetComponent only looks here.
        m_StarManagement = GetComponent<StarManagement>();
        m_LevelCompletedAnimator = m_LevelCompleteMessageText.GetComponent<Animator>();
        // Kept disabled so the level-complete animation does not play until a level is finished.
        m_LevelCompletedAnimator.enabled = false;
        m_LevelText.text = "Level " + m_level;
        m_playerScore=FindObjectOfType<PlayerScore>();
        StartCoroutine(m_StarManagement.GenerateStar());
    }


    // Update is called once per frame
    void Update()
    {
        // The > 0 guard matters because the expected score stays 0 until GenerateStar computes it
        // about a second after spawning, so 0 >= 0 would otherwise count as complete at once.
        if (m_level == 7 && m_playerScore.Get_m_EachLevelScore() > 0 && m_playerScore.Get_m_EachLevelScore() >= m_playerScore.Get_m_ExpectedScore() && NoMoreCollider())
        {
            m_CongragulationWindow.SetActive(true);
        }else   if (m_playerScore.Get_m_EachLevelScore() >= m_playerScore.Get_m_ExpectedScore() && m_playerScore.Get_m_EachLevelScore() > 0)
        {

            if (NoMoreCollider())
            {
                print("next level");
                StartCoroutine(RemoveStars());
                DisplayLevelCompleteMessage();
                StartCoroutine(GoToNextLevel());
            }
        }
    }
    IEnumerator GoToNextLevel()
    {
        if (m_level <= 7)
        {
            m_playerScore.Reset_m_EachLevelScore();            
            m_LevelCompletedAnimator.enabled = true;
            m_LevelCompletedAnimator.SetBool("NextLevel", true);
            // The 10 second delay leaves time for RemoveStars, whose four waves take about 8
            // seconds.
            StartCoroutine(m_StarManagement.GenerateStar(10));
            // Uses the level before Set_m_LevelText raises it: expected 3 at level 2 shows 5,
            // until the regenerated board's own count replaces it.
            m_playerScore.Set_m_ExpectedScoreText(m_playerScore.Get_m_ExpectedScore() + m_level);
            Set_m_LevelText();
            yield return new WaitForSeconds(2);
            m_LevelCompletedAnimator.SetBool("NextLevel", false);
        }
    }

    IEnumerator RemoveStars()
    {
        yield return new WaitForSeconds(2f);

        // Waves run red, blue, green, then yellow, 2 seconds apart, and each explosion effect is
        // destroyed after 1 second.
        GameObject[] Stars = GameObject.FindGameObjectsWithTag("Red Star");

        foreach (GameObject Star in Stars)
        {
            GameObject Obj = Instantiate(m_Exploition, Star.transform.position, Quaternion.identity);
            Destroy(Obj, 1f);
            Destroy(Star);
        }

        yield return new WaitForSeconds(2f);
        Stars = GameObject.FindGameObjectsWithTag("Blue Star");

        foreach (GameObject Star in Stars)
        {
            GameObject Obj = Instantiate(m_Exploition, Star.transform.position, Quaternion.identity);
            Destroy(Obj, 1f);
            Destroy(Star);
        }
        yield return new WaitForSeconds(2f);
        Stars = GameObject.FindGameObjectsWithTag("Green Star");

        foreach (GameObject Star in Stars)
        {
            GameObject Obj = Instantiate(m_Exploition, Star.transform.position, Quaternion.identity);
            Destroy(Obj, 1f);
            Destroy(Star);
        }
        yield return new WaitForSeconds(2f);
        Stars = GameObject.FindGameObjectsWithTag("Yellow Star");

        foreach (GameObject Star in Stars)
        {
            GameObject Obj = Instantiate(m_Exploition, Star.transform.position, Quaternion.identity);
            Destroy(Obj, 1f);
            Destroy(Star);
        }

    }

    void DisplayLevelCompleteMessage()
    {
        m_LevelCompleteMessageText.GetComponent<Animator>().enabled = true;
    }

    void Set_m_LevelText()
    {
        m_level++;
        m_LevelText.text = "Level " + m_level;
    }

    /// <summary>
    /// Returns true only when no star on the 1..8 by 1..8 name grid has a same-tag touching
    /// neighbour; a lone star's match list comes back empty, so it does not block.
    /// </summary>
    bool NoMoreCollider()
    {
        for (int i = 1; i <= 8; i++)
        {
            for (int j = 1; j <= 8; j++)
            {
                GameObject currentObject = GameObject.Find(i + "," + j + "(Clone)");
                
                if (currentObject != null)
                {
                if (currentObject.GetComponent<Star>().GettingListOfColliderOnCurrentObject().Count > 0)
                    return false;
                }
                
            }
        }

        return true;
    }

}
