using UnityEngine;

/// <summary>
/// Holds what the login found (user, deposit, session port) and the chosen room across scenes,
/// and plays the win sounds. Only the first instance is kept; a later copy in a reloaded login
/// scene removes itself.
/// </summary>
public class DataGlobal : MonoBehaviour
{
    public static DataGlobal instance;

    public string Username;
    public string Deposit;
    public string Port;
    public string RoomTable;
    public string RoomTableSelected;
    public bool MusicWin;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip clipJp, clipJpTing, clipWin4k, clipWin5k, clipWinRf, clipWinStrf, clipWinFhc, clipWinHarian;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A win of the player's own (ulang true) keeps playing until StopSound; another player's win
    /// from the announcement plays once.
    /// </summary>
    void Putar(AudioClip clip, bool ulang)
    {
        audioSource.clip = clip;
        audioSource.loop = ulang;
        audioSource.Play();
    }

    public void SoundJp()
    {
        Putar(clipJp, false);
    }

    public void SoundJpTing()
    {
        audioSource.PlayOneShot(clipJpTing);
    }

    public void SoundWin4k()
    {
        Putar(clipWin4k, true);
    }

    public void SoundWin5k(bool ulang)
    {
        Putar(clipWin5k, ulang);
    }

    public void SoundWinRf(bool ulang)
    {
        Putar(clipWinRf, ulang);
    }

    public void SoundWinStrf(bool ulang)
    {
        Putar(clipWinStrf, ulang);
    }

    public void SoundWinFhc()
    {
        Putar(clipWinFhc, true);
    }

    public void SoundWinHarian()
    {
        Putar(clipWinHarian, true);
    }

    public void StopSound()
    {
        audioSource.Stop();
    }
}
