using UnityEngine;

/// <summary>
/// Keeps the glitch effect's state; amount is its strength.
/// </summary>
public class MainCamera : MonoBehaviour
{
    public bool isGlitching;
    public float glitchAmount;

    public void EnableGlitch(bool enable)
    {
        EnableGlitch(enable, glitchAmount);
    }

    public void EnableGlitch(bool enable, float amount)
    {
        isGlitching = enable;
        glitchAmount = amount;
    }
}
