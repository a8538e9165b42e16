/*
 * Plays the table's short sound effects: each public method sends one inspector-assigned clip to
 * the shared AudioSource with PlayOneShot, so clips can overlap instead of cutting each other off.
 */
using UnityEngine;

/// <summary>
/// The table's short sounds: coins in and out, and the cards.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip coinIsi, coinAmbil, kartuBuka, kartuHidup, kartuMati;

    void Awake()
    {
        // The last MusicManager to wake wins, and before any Awake runs, instance is null.
        instance = this;
    }

    public void SoundCoinIsi()
    {
        audioSource.PlayOneShot(coinIsi);
    }

    public void SoundCoinAmbil()
    {
        audioSource.PlayOneShot(coinAmbil);
    }

    public void SoundKartuBuka()
    {
        audioSource.PlayOneShot(kartuBuka);
    }

    public void SoundKartuHidup()
    {
        audioSource.PlayOneShot(kartuHidup);
    }

    public void SoundKartuMati()
    {
        audioSource.PlayOneShot(kartuMati);
    }
}
