using UnityEngine;
using TMPro;

namespace TMPro.Examples
{
    public class DropdownSample : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
        [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;

        /// <summary>
        /// A placeholder value of -1 counts as no selection; otherwise both dropdown values are
        /// printed.
        /// </summary>
        public void OnButtonClick()
        {
            // to get the actual index of the dropdown we have to get its value and subtract -1 because the index is offset -1 if there is a placeholder
            text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
        }
    }
}
