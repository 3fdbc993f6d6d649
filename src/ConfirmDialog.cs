/*
 * Builds a modal choice dialog. Init pauses the game by zeroing timeScale, then spawns one cursor
 * button per option string under optionPanel. Each button reports its index and this dialog to
 * optionScript. DestroyDialog restores timeScale to 1 before removing the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ConfirmDialog : MonoBehaviour
{
    public Text questionLabel;
    public Transform optionPanel;
    public string[] optionStrings;

    public GameObject cursorPrefab;
    public DialogOptionsScript optionScript;

    public string questionString = string.Empty;

    public void Init()
    {
        Time.timeScale = 0;
        for(int i = 0; i < optionStrings.Length; i++)
        {
            GameObject go = Object.Instantiate(cursorPrefab, Vector3.zero, Quaternion.identity);
            go.transform.SetParent(optionPanel);
            go.transform.localScale = Vector3.one;
            CursorButton cursorButton = go.GetComponent<CursorButton>();

            questionLabel.text = questionString;
            cursorButton.text.text = optionStrings[ i ];
            // Copying i gives each listener its own index; capturing the for-loop variable
            // directly would give every listener the final value.
            int ind = i;
            cursorButton.button.onClick.AddListener(delegate { optionScript.OptionSelected(ind, this); } );
        }
    }

    void OptionClicked()
    {
        Destroy(gameObject);
    }

    public void DestroyDialog()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }
}
