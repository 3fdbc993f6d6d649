/*
 * Copies a question, option strings, a cursor prefab and an option handler into a ConfirmDialog,
 * then calls that dialog's Init. Awake does this only when cd is assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfirmDialog_Config : MonoBehaviour
{
    public string questionString = string.Empty;
    public string[] optionStrings;

    public GameObject cursorPrefab;
    public DialogOptionsScript optionScript;

    public ConfirmDialog cd;

    public ConfirmDialog_Config(string questionString, string[] optionStrings, GameObject cursorPrefab, DialogOptionsScript optionScript, ConfirmDialog cd)
    {
        Init(questionString, optionStrings, cursorPrefab, optionScript, cd);
    }

    void Awake()
    {
        if(cd != null)
        {
            Init(questionString, optionStrings, cursorPrefab, optionScript, cd);
        }
    }

    public void Init(string questionString, string[] optionStrings, GameObject cursorPrefab, DialogOptionsScript optionScript, ConfirmDialog cd)
    {
        // These fields must be set before cd.Init, because Init reads them to build the buttons
        // and the label.
        cd.questionString = questionString;
        cd.optionStrings = optionStrings;
        cd.cursorPrefab = cursorPrefab;
        cd.optionScript = optionScript;
        cd.Init();
    }
}
