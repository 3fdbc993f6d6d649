/*
 * Handles match-end dialog choices: option 0 finishes the game through GameSceneUnit, and option 1
 * resets the match; both close the dialog. Start looks up any missing references and registers
 * itself with the UIInputController singleton.
 */
using UnityEngine;

public class EndMatchDialogOptionsScript : DialogOptionsScript
{
    public JesusPong jpong;
    public GameSceneUnit unit;

    void Start()
    {
        if( jpong == null )
        {
            jpong = GameObject.FindObjectOfType<JesusPong>();
        }
        if( unit == null )
        {
            unit = GameObject.FindObjectOfType<GameSceneUnit>();
        }
        Singleton<UIInputController>.instance.endMatchDialogOptionsScript = this;

    }

    public override void OptionSelected(int i, ConfirmDialog cd)
    {
        switch(i)
        {
            case 0:
                unit.FinishGame();
                cd.DestroyDialog();
                break;
            case 1:
                jpong.ResetMatch();
                cd.DestroyDialog();
                break;
        }
    }
}
