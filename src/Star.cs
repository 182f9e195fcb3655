using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// A tappable star; touching same-tagged neighbours form a group that is destroyed together for one
/// point.
/// </summary>
public class Star : MonoBehaviour
{


    private PlayerScore m_PlayerScore;
    private ScoreManagement m_ScoreManagement;
    public GameObject m_Exploition;
    // Start is called before the first frame update
    void Start()
    {
        m_PlayerScore = FindObjectOfType<PlayerScore>();
        m_ScoreManagement = FindObjectOfType<ScoreManagement>();
    }

    void OnMouseDown()
    {
        // With "||" this condition is always true, so every tag reaches the group search.
        if (this.gameObject.tag != "Ground" || this.gameObject.tag != "Untagged")
        {
            List<string> TmpListOfColider = GettingListOfColliderOnCurrentObject();
            if (TmpListOfColider.Count > 0)
            {
                DestroyGameObject(TmpListOfColider);
                GameObject Obj = Instantiate(m_Exploition, transform.position, transform.rotation);
                Destroy(Obj, 1f);
                m_ScoreManagement.DisplayPopup();

                m_PlayerScore.IncreasePlayerScore();             
            }
        }
    }

    /// <summary>
    /// Flood-fills from this star through touching same-tagged neighbours, identified by name,
    /// until the set stops changing.
    /// </summary>
    public List<string> GettingListOfColliderOnCurrentObject()
    {

        /* you have to get gameobject based on its name,coz we may have more than one complex bubble,so I can not attach complex class on specific gameObber */
        List<string> group = new List<string>();
       
        List<string> touching = new List<string>();
        // A lone star returns an empty list, because it is only added back when a neighbour links
        // to it.
        group.Add(this.gameObject.name);

        while (true)
        {
            foreach (string starName in group)
            {

            /*****************************************************get game object and its name,its scipt name *******************************************/
                GameObject currentObject = GameObject.Find(starName);
                // Throws if a name in the list no longer matches a live object.
                Collider2D currentObjectCollider = currentObject.GetComponent<Collider2D>();
                // Names must be "row,col" with an optional "(Clone)" suffix; any other form fails
                // the integer conversion.
                string[] GameObjectName = currentObject.name.Replace("(Clone)", "").Split(',');
            /*********************** get row and col number based on its name *****************/
                int row = Convert.ToInt32(GameObjectName[0]);
                int col = Convert.ToInt32(GameObjectName[1]);
            /***************** get list of star/balle colide where the current star/ball touchs *******************/
                if (currentObjectCollidWith(currentObjectCollider, row, col, "right"))
                    touching.Add(row + "," + (col + 1) + "(Clone)");
                if (currentObjectCollidWith(currentObjectCollider, row, col, "left"))
                    touching.Add(row + "," + (col - 1) + "(Clone)");
                if (currentObjectCollidWith(currentObjectCollider, row, col, "top"))
                    touching.Add((row + 1) + "," + col + "(Clone)");
                if (currentObjectCollidWith(currentObjectCollider, row, col, "down"))
                    touching.Add((row - 1) + "," + col + "(Clone)");
            }// end loop
         /*********** if current list is same as new list colide,it quit the loop and return current list  ********/
            if (group.SequenceEqual(touching.Distinct()))
            {
                return group;
            }// end if condition

            /******************** else it will update currentlist to be count as list added as colide*******/
            group = touching.Distinct().ToList();
        }// end while
        
    }

    /// <summary>
    /// Finds each star by name, so duplicate names destroy only one match each.
    /// </summary>
    void DestroyGameObject(List<string> TmpListOfColliders)
    {
        foreach (string item in TmpListOfColliders)
        {
            Destroy(GameObject.Find(item));
        }

    }

    /// <summary>
    /// Checks the neighbour one step in the given direction; matches need both physical touch and
    /// the same tag as the star being searched from.
    /// </summary>
    bool currentObjectCollidWith(Collider2D currentObjectCollider, int Row, int Col,string ColidSide)
    {
        switch (ColidSide)
        {
            case "right":
                Col++;
                break;

            case "left":
                Col--;
                break;
            case "top":
                Row++;
                break;
            case "down":
                Row--;
                break;
        }
        GameObject OtherObjectToCompare = GameObject.Find(Row + "," + Col + "(Clone)");
        if (OtherObjectToCompare == null)
            return false;
        Collider2D OtherObjectToCompareCollider = OtherObjectToCompare.GetComponent<Collider2D>();
        // Compares against the tag of the star being searched from.
        if (currentObjectCollider.IsTouching(OtherObjectToCompareCollider) && currentObjectCollider.tag == OtherObjectToCompare.tag)
            return true;
        return false;

    }

    /// <summary>
    /// Counts distinct groups of two or more touching stars across the 8 by 8 name range; this
    /// becomes the level target.
    /// </summary>
    public int ExpectedScore()
    {
        HashSet<string> GroupsOfColldersToExplodeToCalculateExpectedScore = new HashSet<string>();
        for (int i = 1; i <= 8;i++)
        { 
            for(int j =1;j<=8;j++)
            {
                List<string> group = new List<string>();
                List<string> touching = new List<string>();
                string currentStar = i + "," + j + "(Clone)";
                group.Add(currentStar);
                if (currentStar==null)
                {
                    break;
                }
                while (true)
                {
                    foreach (string starName in group)
                    {
                        
                        /*****************************************************get game object and its name,its scipt name *******************************************/
                        GameObject currentObject = GameObject.Find(starName);
                        // Only leaves the foreach; the while loop still continues with whatever
                        // neighbours were collected.
                        if (currentObject == null)
                        {
                          break;
                        }
                            Collider2D currentObjectCollider = currentObject.GetComponent<Collider2D>();
                        string[] GameObjectName = currentObject.name.Replace("(Clone)", "").Split(',');
                        /*********************** get row and col number based on its name *****************/
                        int row = Convert.ToInt32(GameObjectName[0]);
                        int col = Convert.ToInt32(GameObjectName[1]);
                        /***************** get list of star/balle colide where the current star/ball touchs *******************/
                        if (currentObjectCollidWith(currentObjectCollider, row, col, "right"))
                            touching.Add(row + "," + (col + 1) + "(Clone)");
                        if (currentObjectCollidWith(currentObjectCollider, row, col, "left"))
                            touching.Add(row + "," + (col - 1) + "(Clone)");
                        if (currentObjectCollidWith(currentObjectCollider, row, col, "top"))
                            touching.Add((row + 1) + "," + col + "(Clone)");
                        if (currentObjectCollidWith(currentObjectCollider, row, col, "down"))
                            touching.Add((row - 1) + "," + col + "(Clone)");
                    }// end loop
                     /*********** if current list is same as new list colide,it quit the loop and return current list  ********/
                    if (group.SequenceEqual(touching.Distinct()))
                    {
                        if (group.Count > 1)
                        {
                            // Sorting the names makes the same group found from different starting
                            // stars produce one key, so the HashSet counts it once.
                            var ListOfColiders = group.Select(s => new { Str = s, Split = s.Replace("(Clone)", "").Split(',') }).OrderByDescending(x => int.Parse(x.Split[0])).ThenByDescending(x => int.Parse(x.Split[1]));
                            List<string> SortingRowAndColDesc = ListOfColiders.Select(x => x.Str).ToList();
                            GroupsOfColldersToExplodeToCalculateExpectedScore.Add(string.Join("|", SortingRowAndColDesc));
                        }

                        break;
                    }// end if condition

                    /******************** else it will update currentlist to be count as list added as colide*******/
                    group = touching.Distinct().ToList();
                }// end while
            }// end for


        }// end for
        
        return GroupsOfColldersToExplodeToCalculateExpectedScore.Count;
    }


    public void SetGameObjectName(string newName)
    {
        this.name = newName;
    }

}
