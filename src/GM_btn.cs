/*
 * Holds a name label and a button, both assigned in the editor.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class GM_btn : MonoBehaviour
{
    public TMP_Text gmname;
    public Button gmbtn;
}
