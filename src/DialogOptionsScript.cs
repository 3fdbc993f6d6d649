/*
 * Base for handlers that act on the index of the chosen ConfirmDialog option.
 */
using UnityEngine;

public abstract class DialogOptionsScript : MonoBehaviour
{
    public abstract void OptionSelected( int i, ConfirmDialog cd);
}
