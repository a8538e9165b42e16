/*
 * Writes DataStatic.AplicationVersion into the Versi label whenever SetVersi is called.
 */
using TMPro;
using UnityEngine;

public class InfoScript : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI Versi;

    public void SetVersi()
    {
        Versi.text = "Version " + DataStatic.AplicationVersion;
    }
}
