/*
 * Holds Inspector references for an amount prompt, an error panel and a thanks panel, with their
 * label, input field and buttons. It defines no behavior.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AmountDialog : MonoBehaviour
{
    public GameObject amountPanelObject;
    public GameObject errorPanelObject;
    public GameObject thanksPanelObject;

    public Text questionLabel;
    public Button okButton;
    public Button cancelButton;
    public InputField input;
    public Button errorOkButton;

    public Button thanksOkButton;
    public Button thanksCancelButton;
}
