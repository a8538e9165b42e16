using TMPro;
using UnityEngine;

/// <summary>
/// The popup of the login screen. PopupText shows its panel with the given text; the panel's own
/// button hides it again.
/// </summary>
public class Peringatan : MonoBehaviour
{
    public static Peringatan instance;

    [SerializeField]
    private GameObject panel;

    [SerializeField]
    private TextMeshProUGUI pesan;

    protected virtual void Awake()
    {
        instance = this;
    }

    public void PopupText(string text)
    {
        pesan.text = text;
        panel.SetActive(true);
    }
}
