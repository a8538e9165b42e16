/*
 * Runs a chat panel used before login, where the sender is the address from IPManager.GetIpv4()
 * and messages go to "Operator". Enabling the object clears the log and appends a greeting fetched
 * with status "LOGIN". Update then polls for operator messages every interpolationPeriod seconds,
 * and KirimPesanChat posts the typed message and appends the server's echo.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChatLogin : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI Chatting;
    [SerializeField]
    private InputField Pesan;
    private string Penerima = "Operator";
    /// <summary>
    /// Evaluated once when the component is constructed, so the sender id stays fixed for its
    /// lifetime.
    /// </summary>
    private string Pengirim = IPManager.GetIpv4();

    /// <summary>
    /// Starts equal to the period so the very first Update already triggers a poll.
    /// </summary>
    private float time = 3.0f;
    public float interpolationPeriod = 3.0f;

    [SerializeField]
    private GameObject loading;

    void Update()
    {
        time += Time.deltaTime;

        if (time >= interpolationPeriod)
        {
            // Subtracting the period instead of resetting to zero keeps polls on a steady cadence
            // when a frame overshoots.
            time = time - interpolationPeriod;
            StartCoroutine(UpdatePesanChatCoroutine());
        }
    }

    private void OnEnable()
    {
        Chatting.text = "";
        StartCoroutine(GetFirstChat());
    }

    IEnumerator GetFirstChat()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("status", AESEncrypt.Encrypt("LOGIN"));
        WWW responseForm = new WWW(DataStatic.PesanPertamaChat, form);
        yield return responseForm;
        Chatting.text += "Operator : " + AESEncrypt.Decrypt(responseForm.text) + "\n";
        yield return null;
        loading.SetActive(false);
    }

    IEnumerator UpdatePesanChatCoroutine()
    {
        WWWForm form = new WWWForm();
        form.AddField("user", AESEncrypt.Encrypt(Pengirim));
        WWW responseForm = new WWW(DataStatic.TerimaPesanChat, form);
        yield return responseForm;
        // A transport error or the literal reply "null" means nothing new, and the log is left as
        // is.
        if (string.IsNullOrEmpty(responseForm.error) && responseForm.text != "null")
        {
            Chatting.text += "Operator : " + AESEncrypt.Decrypt(responseForm.text) + "\n";
        }
        yield return null;
    }

    public void KirimPesanChat()
    {
        if (Pesan.text != "")
        {
            StartCoroutine(KirimPesan());
        }
        else
        {
            Peringatan.instance.PopupText("PESAN BELUM DIISI\nTERIMA KASIH");
        }
    }

    IEnumerator KirimPesan()
    {
        WWWForm form = new WWWForm();
        form.AddField("dari", AESEncrypt.Encrypt(Pengirim));
        form.AddField("ke", AESEncrypt.Encrypt(Penerima));
        form.AddField("pesan", AESEncrypt.Encrypt(Pesan.text));
        WWW responseForm = new WWW(DataStatic.KirimPesanChat, form);
        yield return responseForm;
        if (string.IsNullOrEmpty(responseForm.error) && responseForm.text != "null")
        {
            // The decrypted echo is split on '>' into sender and text and needs both parts; the
            // input is cleared only after a usable reply.
            string[] pesan = AESEncrypt.Decrypt(responseForm.text).Split('>');
            Chatting.text += pesan[0] + " : " + pesan[1] + "\n";
            Pesan.text = "";
        }
        yield return null;
    }
}
