/*
 * Spawns a grid of random star prefabs, then computes and shows the level's expected score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarManagement : MonoBehaviour
{
    public AudioSource m_AudioMouseClick;
    public int m_Row = 5;
    public int m_Col = 7;

    public List<GameObject> m_Stars = new List<GameObject>();


    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
            m_AudioMouseClick.Play();
    }

    public IEnumerator GenerateStar(int DelayTime=0)
    {
        yield return new WaitForSeconds(DelayTime);
        for (int i = 0; i < m_Row; i++)
        {
            for (int j = 0; j < m_Col; j++)
            {
                int RandomStar = Random.Range(0, m_Stars.Count);
                // Renaming the prefab makes Instantiate name the copy "row,col(Clone)", the form
                // that Star and LevelManagement look up.
                m_Stars[RandomStar].GetComponent<Star>().SetGameObjectName(i + 1 + "," + (j + 1));
                float unit = m_Stars[RandomStar].GetComponent<BoxCollider2D>().size.x;
                float radius = m_Stars[RandomStar].GetComponent<BoxCollider2D>().edgeRadius;
                // Example: with unit 0.5 and radius 0, columns sit 2.005 apart and rows 1 apart.
                Instantiate(m_Stars[RandomStar], new Vector3(j * ((unit * 2) + radius + 1.005f), i * ((unit) * 2 + radius), 0), transform.rotation);
           }
        }

        // The one-second wait gives the new colliders physics steps before ExpectedScore relies on
        // IsTouching.
        yield return new WaitForSeconds(1f);
        int Expected =FindObjectOfType<Star>().ExpectedScore();
        FindObjectOfType<PlayerScore>().Set_m_ExpectedScoreText(Expected);

    }

}
