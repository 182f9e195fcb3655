/*
 * Plays the "+1" popup by setting its Animator's GoTop and GoDown flags; Star calls DisplayPopup
 * after each successful clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class ScoreManagement : MonoBehaviour
{
    public GameObject m_PlusOneScore;


    private Color m_PlusOneScoreNewColor;
    private Animator m_PlusOneScoreAnimator;
    private Color m_PlusOneScoreColor;
    


    private void Awake()
    {
        m_PlusOneScoreColor = m_PlusOneScore.GetComponent<Text>().color;
        
   
        m_PlusOneScoreNewColor = m_PlusOneScoreColor;
        // Builds a fully transparent copy of the text's colour.
        m_PlusOneScoreNewColor.a = 0;
       
  
        m_PlusOneScoreColor = m_PlusOneScoreNewColor;
        

    }

    private void Start()
    {
        m_PlusOneScoreAnimator = m_PlusOneScore.GetComponent<Animator>();
    }
    public void DisplayPopup()
    {
        m_PlusOneScoreAnimator.enabled = true;

        m_PlusOneScoreAnimator.SetBool("GoTop", true);
        m_PlusOneScoreAnimator.SetBool("GoDown", false);

        StartCoroutine(HidePopup());
    }


    IEnumerator HidePopup()
    {
        // A zero wait still resumes on a later frame, so GoTop stays set for at least one frame
        // before GoDown takes over.
        yield return new WaitForSeconds(0);
        m_PlusOneScoreAnimator.SetBool("GoDown", true);
        m_PlusOneScoreAnimator.SetBool("GoTop", false);
    }

}
