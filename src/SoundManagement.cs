/*
 * Plays the touch sound when this object's collider is clicked.
 */
using UnityEngine;

public class SoundManagement : MonoBehaviour
{

    public AudioSource m_TouchPress;

    private void OnMouseDown()
    {
        m_TouchPress.Play();
    }
   
}
