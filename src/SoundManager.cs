using UnityEngine;

/// <summary>
/// The helicopter's engine and death sounds.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource _engine;
    public AudioSource _death;

    /// <summary>
    /// Plays the death sound; the engine sound stops unless keepEngine.
    /// </summary>
    public void Death(bool keepEngine)
    {
        if (!keepEngine)
        {
            _engine.Stop();
        }

        _death.Play();
    }
}
