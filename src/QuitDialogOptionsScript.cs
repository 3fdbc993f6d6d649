/*
 * Option 0 quits the application, and option 1 closes the dialog and restores the time scale.
 * Other indices do nothing.
 */
using UnityEngine;

public class QuitDialogOptionsScript : DialogOptionsScript
{
    public override void OptionSelected( int i, ConfirmDialog cd)
    {
        switch(i)
        {
            case 0:
                Application.Quit();
                break;
            case 1:
                cd.DestroyDialog();
                break;
        }
    }
}
