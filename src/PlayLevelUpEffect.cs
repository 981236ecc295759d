/*
 * Plays a burst of emitCount particles on one of two particle systems: the first for drill
 * level-ups, the second for efficiency level-ups.
 */
using UnityEngine;

public class PlayLevelUpEffect : MonoBehaviour
{
    public GameObject levelUpEffect;
    public GameObject levelUpEffect2;
    public int emitCount = 20;

    /// <summary>
    /// Drill level-up.
    /// </summary>
    public void CallLevelUpEffect()
    {
        levelUpEffect.GetComponent<ParticleSystem>().Emit(emitCount);
    }

    /// <summary>
    /// Efficiency level-up.
    /// </summary>
    public void CallLevelUpEffect2()
    {
        levelUpEffect2.GetComponent<ParticleSystem>().Emit(emitCount);
    }
}
