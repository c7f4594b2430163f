using UnityEngine;
using UnityEngine.UI;

public class Cyvotor_MultiLanguageText : MonoBehaviour
{
    private Text uiText;
    public Cyvotor_MultiLanguage multiLanguage = new Cyvotor_MultiLanguage();
    // Use this for initialization
    void Start()
    {
        uiText = GetComponent<Text>();
        if (uiText != null)
        {
            uiText.text = multiLanguage.GetLanguage();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
