/*
 * On start, sets this object's Text to the I18n entry for TextId, or to the language code when
 * TextId is "ISOCode"; objects without a Text are left alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class I18nTextTranslator : MonoBehaviour
{
    public string TextId;

    // Use this for initialization
    void Start()
    {
        Text thisText = GetComponent<Text>();
        if (thisText != null)
        {
            if (TextId == "ISOCode")
            {
                thisText.text = I18n.GetLanguage();
            }
            else
            {
                thisText.text = I18n.Fields[TextId];
            }
        }
    }
}
