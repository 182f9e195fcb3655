using UnityEngine;

/// <summary>
/// Adds one UI Image child per sprite in the array, named "icon0", "icon1" and so on, when the
/// object wakes.
/// </summary>
public class IconPreview : MonoBehaviour
{
    public Sprite[] icons;
    GameObject icon;
    // Start is called before the first frame update
    void Awake()
    {
        for (int i=0;i<icons.Length;i++)
        {
            icon = new GameObject("icon" + i);
            icon.transform.SetParent(this.gameObject.transform);
            icon.AddComponent<RectTransform>();
            icon.AddComponent<UnityEngine.UI.Image>();
            icon.GetComponent<UnityEngine.UI.Image>().sprite = icons[i];
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
