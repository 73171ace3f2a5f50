/*
 * On Start, sets m_Text through Global.SetText using the m_Localization key, and does nothing when
 * the key is null or empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class TextLocalization : MonoBehaviour
{

    #region public members
    public  Text m_Text;
    public string m_Localization;
    #endregion

    #region non-public members
    void Start () {
        if(!string.IsNullOrEmpty(m_Localization))
        {
            Global.SetText(m_Text, m_Localization, null, true);
        }
    }
    #endregion

}
