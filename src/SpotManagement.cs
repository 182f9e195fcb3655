/*
 * Renames each star inside this trigger to this spot's tag plus "(Clone)".
 */
using UnityEngine;

public class SpotManagement : MonoBehaviour
{

    void OnTriggerStay2D(Collider2D other)
    {
        other.GetComponent<Star>().SetGameObjectName(this.tag+"(Clone)");
    }

}
