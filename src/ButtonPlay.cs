using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Title-screen button that switches to the play scene when clicked.
/// </summary>
public class ButtonPlay : MonoBehaviour
{

    public Button m_PlayButton;
    // Start is called before the first frame update
    void Start()
    {
        m_PlayButton.onClick.AddListener(LoadPlayScene);
    }

    private void LoadPlayScene()
    {
        // Loads by name, so the scene must be in the build settings under exactly this name.
        SceneManager.LoadScene("SampleScene");
    }
}
