using UnityEngine;

public class LanguageCell : MonoBehaviour {

    public string languageCode;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the code is stored here; the level reload rebuilds the UI in the new language while the
    /// indicator is shown.
    /// </summary>
    public void ChangeLanguage()
    {
        GameProperty.Instance.SetLanguageCode(languageCode);
        ActivityIndicatorController.Show();
        GameObject.FindObjectOfType<GameController>().ReloadLevel();
    }

}
