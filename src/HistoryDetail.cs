/*
 * Fetches one table's round history from a server, decrypts it, fills a row of history buttons,
 * and shows the details of one chosen round. OpenHistory starts GetHistory, which posts the
 * encrypted table number and decrypts the reply. It then splits the first record's fields on
 * spaces into parallel per-round arrays and reuses or spawns one TableHistory row per round.
 * UpdateInfo reads index id-1 across those arrays to fill the labels and the seven card images, so
 * it relies on GetHistory having run first. Awake publishes the component through the static
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HistoryDetail : MonoBehaviour
{
    [SerializeField] private GameObject WindowToActivate, tableToSpawn;
    [SerializeField] private Transform tableArea;
    public TextMeshProUGUI meja, room, username, win, kali, tanggal, waktu;
    /// <summary>
    /// Set in Awake, so the component that woke last is the one other code reaches.
    /// </summary>
    public static HistoryDetail instance;
    private CekHistori data;
    /// <summary>
    /// Pool of spawned rows kept across calls; index i here and in buttons always refers to the
    /// same row, since both lists are appended together.
    /// </summary>
    List<TableHistory> availableTable = new List<TableHistory>();
    List<Image> buttons = new List<Image>();
    private string dataMeja;
    /// <summary>
    /// Per-round arrays filled by GetHistory; entry i-1 of each describes the round shown on row i.
    /// </summary>
    private string[] dataHistori;
    private string[] dataTanggal;
    private string[] dataUser;
    private string[] dataWin;
    private string[] dataKartu;
    private string[] dataTutup;

    /// <summary>
    /// Dark grey tint put on the two card images named by the tutup entry of a round.
    /// </summary>
    Color warnaGelap = new Color(0.25f, 0.25f, 0.25f, 1.00f);
    [SerializeField]
    private Image[] kartu;

    private void Awake()
    {
        instance = this;
    }

    public void ActivateWindow()
    {
        WindowToActivate.SetActive(true);
    }

    public void UpdateInfo(int id)
    {
        // Zero-pads the table number to three digits, e.g. "7" becomes "007", "42" becomes "042",
        // "123" stays as is.
        if (int.Parse(dataMeja) < 10)
            meja.text = "00" + dataMeja;
        else if (int.Parse(dataMeja) > 9 && int.Parse(dataMeja) < 100)
            meja.text = "0" + dataMeja;
        else
            meja.text = dataMeja;

        room.text = DataGlobal.instance.RoomTableSelected;
        // id is 1-based, matching TableHistory.id set in GetHistory. Because the names were split
        // on spaces, a name cannot hold a space, and "+" is turned back into one here.
        username.text = dataUser[id - 1].Replace("+", " ");
        win.text = dataWin[id - 1];
        // The multiplier comes only from the four multiplier rooms. Any other room shows a blank.
        if (DataGlobal.instance.RoomTableSelected == "5000c x2")
            kali.text = "x2";
        else if (DataGlobal.instance.RoomTableSelected == "5000c x5")
            kali.text = "x5";
        else if (DataGlobal.instance.RoomTableSelected == "5000c x10")
            kali.text = "x10";
        else if (DataGlobal.instance.RoomTableSelected == "5000c x20")
            kali.text = "x20";
        else
            kali.text = "";
        // The entry has brackets and slashes already stripped. Characters 0-1 are the day, 2-3 the
        // month passed to MonthConvert, 4-7 the year, and everything from index 8 goes to waktu.
        // An entry shorter than 8 characters throws here.
        tanggal.text = dataTanggal[id - 1].Substring(0, 8);
        string tgl = tanggal.text.Substring(0, 2);
        string bln = MonthConvert(tanggal.text.Substring(2, 2));
        string thn = tanggal.text.Substring(4, 4);
        tanggal.text = tgl + " " + bln + " " + thn;
        waktu.text = dataTanggal[id - 1].Substring(8);
        // Clears the dark tint left from a previously shown round before new cards are darkened.
        foreach (Image t in kartu)
        {
            t.color = Color.white;
        }
        // The card string is seven two-character codes run together. Each pass takes the first two
        // characters and drops them, so it needs at least 14 characters and at least seven entries
        // in kartu.
        string k = dataKartu[id - 1];
        for (int i = 0; i < 7; i++)
        {
            kartu[i].sprite = GambarKartu(k.Substring(0, 2));
            k = k.Substring(2);
        }
        // The first character is one 1-based card position and the rest is another, e.g. "37"
        // darkens kartu[2] and kartu[6].
        string tutup = dataTutup[id - 1];
        kartu[int.Parse(tutup.Substring(0, 1)) - 1].color = warnaGelap;
        kartu[int.Parse(tutup.Substring(1)) - 1].color = warnaGelap;
    }

    /// <summary>
    /// Maps a two-character code to a sprite: the first character picks the suit (c, d, h, s, or j
    /// for joker), the second the rank. J, Q and K map to indexes 10, 11 and 12, A to 1, and a
    /// digit is used directly as the index, so "c7" gives club[7].
    /// </summary>
    private Sprite GambarKartu(string data)
    {
        // Returned unchanged when the suit letter matches no case, or when a joker code is neither
        // R nor B.
        Sprite result = MenuPanel.instance.club[0];

        switch (data.Substring(0, 1))
        {
            case "c":
                {
                    if (data.Substring(1, 1).Equals("J"))
                    {
                        result = MenuPanel.instance.club[10];
                    }
                    else if (data.Substring(1, 1).Equals("Q"))
                    {
                        result = MenuPanel.instance.club[11];
                    }
                    else if (data.Substring(1, 1).Equals("K"))
                    {
                        result = MenuPanel.instance.club[12];
                    }
                    else if (data.Substring(1, 1).Equals("A"))
                    {
                        result = MenuPanel.instance.club[1];
                    }
                    else
                    {
                        result = MenuPanel.instance.club[int.Parse(data.Substring(1, 1))];
                    }
                    break;
                }

            case "d":
                {
                    if (data.Substring(1, 1).Equals("J"))
                    {
                        result = MenuPanel.instance.diamond[10];
                    }
                    else if (data.Substring(1, 1).Equals("Q"))
                    {
                        result = MenuPanel.instance.diamond[11];
                    }
                    else if (data.Substring(1, 1).Equals("K"))
                    {
                        result = MenuPanel.instance.diamond[12];
                    }
                    else if (data.Substring(1, 1).Equals("A"))
                    {
                        result = MenuPanel.instance.diamond[1];
                    }
                    else
                    {
                        result = MenuPanel.instance.diamond[int.Parse(data.Substring(1, 1))];
                    }
                    break;
                }

            case "h":
                {
                    if (data.Substring(1, 1).Equals("J"))
                    {
                        result = MenuPanel.instance.heart[10];
                    }
                    else if (data.Substring(1, 1).Equals("Q"))
                    {
                        result = MenuPanel.instance.heart[11];
                    }
                    else if (data.Substring(1, 1).Equals("K"))
                    {
                        result = MenuPanel.instance.heart[12];
                    }
                    else if (data.Substring(1, 1).Equals("A"))
                    {
                        result = MenuPanel.instance.heart[1];
                    }
                    else
                    {
                        result = MenuPanel.instance.heart[int.Parse(data.Substring(1, 1))];
                    }
                    break;
                }

            case "s":
                {
                    if (data.Substring(1, 1).Equals("J"))
                    {
                        result = MenuPanel.instance.spade[10];
                    }
                    else if (data.Substring(1, 1).Equals("Q"))
                    {
                        result = MenuPanel.instance.spade[11];
                    }
                    else if (data.Substring(1, 1).Equals("K"))
                    {
                        result = MenuPanel.instance.spade[12];
                    }
                    else if (data.Substring(1, 1).Equals("A"))
                    {
                        result = MenuPanel.instance.spade[1];
                    }
                    else
                    {
                        result = MenuPanel.instance.spade[int.Parse(data.Substring(1, 1))];
                    }
                    break;
                }

            case "j":
                {
                    if (data.Substring(1, 1).Equals("R"))
                    {
                        result = MenuPanel.instance.joker[1];
                    }
                    else if (data.Substring(1, 1).Equals("B"))
                    {
                        result = MenuPanel.instance.joker[0];
                    }
                    break;
                }
        }

        return result;
    }

    public void OpenHistory(int PilihanMeja)
    {
        StartCoroutine(GetHistory(PilihanMeja));
    }

    /// <summary>
    /// Posts the table number and rebuilds the history rows from the reply. The yield waits for the
    /// request to finish before anything is parsed.
    /// </summary>
    private IEnumerator GetHistory(int PilihanMeja)
    {
        WWWForm form = new WWWForm();
        // Only the table number is sent, encrypted; every field read back is decrypted in the loop
        // below.
        form.AddField("meja", AESEncrypt.Encrypt(PilihanMeja.ToString()));
        WWW www = new WWW(DataStatic.CekHistori, form);
        yield return www;
        // JsonUtility fills CekHistori by matching the JSON keys to its public field names.
        data = JsonUtility.FromJson<CekHistori>(www.text);

        foreach (HistoriDetail i in data.histori)
        {
            // waktu is not decrypted and is not read anywhere; the time shown comes from the
            // tanggal field.
            i.data = AESEncrypt.Decrypt(i.data);
            i.histori = AESEncrypt.Decrypt(i.histori);
            i.nama = AESEncrypt.Decrypt(i.nama);
            i.win = AESEncrypt.Decrypt(i.win);
            i.tanggal = AESEncrypt.Decrypt(i.tanggal);
            i.tutup = AESEncrypt.Decrypt(i.tutup);
        }
        dataMeja = PilihanMeja.ToString();
        // Only the first record is used. Each of its fields is a space-separated list, and
        // position i in every resulting array belongs to the same round.
        dataUser = data.histori[0].nama.Split(' ');
        dataKartu = data.histori[0].data.Split(' ');
        dataWin = data.histori[0].win.Split(' ');
        dataTanggal = data.histori[0].tanggal.Split(' ');
        dataHistori = data.histori[0].histori.Split(' ');
        dataTutup = data.histori[0].tutup.Split(' ');

        // Strips brackets and slashes so the fixed substring positions used in UpdateInfo line up.
        for (int i = 0; i < dataTanggal.Length; i++)
        {
            dataTanggal[i] = dataTanggal[i].Replace("(", string.Empty);
            dataTanggal[i] = dataTanggal[i].Replace(")", string.Empty);
            dataTanggal[i] = dataTanggal[i].Replace("/", string.Empty);
        }

        // Hides every pooled row first, so rows left over from a longer earlier history do not
        // stay visible.
        foreach (TableHistory t in availableTable)
        {
            t.gameObject.SetActive(false);
        }

        // Starts at 1 and stops before Length, so N history tokens give N-1 rows, and row i shows
        // token i-1; e.g. "A B C" gives two rows. A row is spawned only when the pool is smaller
        // than i.
        for (int i = 1; i < dataHistori.Length; i++)
        {
            if (availableTable.Count < i)
            {
                TableHistory spawned = Instantiate(tableToSpawn, tableArea).GetComponent<TableHistory>();
                availableTable.Add(spawned);
                buttons.Add(spawned.GetComponent<Image>());
            }

            // Re-enables interaction, clearing any highlight that HighLightHistory left on this
            // row.
            buttons[i - 1].GetComponentInChildren<Button>().interactable = true;
            availableTable[i - 1].gameObject.SetActive(true);
            // The 1-based id is what UpdateInfo and HighLightHistory later receive and turn into
            // index id-1.
            availableTable[i - 1].id = i;
            // Each listed code and its variants suffixed 1, 2 or 3 is wrapped in a TextMeshPro
            // rich-text tag that colours it black.
            if (dataHistori[i - 1].Equals("RFM") || dataHistori[i - 1].Equals("RFM1") || dataHistori[i - 1].Equals("RFM2") || dataHistori[i - 1].Equals("RFM3") ||
                dataHistori[i - 1].Equals("RF") || dataHistori[i - 1].Equals("RF1") || dataHistori[i - 1].Equals("RF2") || dataHistori[i - 1].Equals("RF3") ||
                dataHistori[i - 1].Equals("5KM") || dataHistori[i - 1].Equals("5KM1") || dataHistori[i - 1].Equals("5KM2") || dataHistori[i - 1].Equals("5KM3") ||
                dataHistori[i - 1].Equals("5K") || dataHistori[i - 1].Equals("5K1") || dataHistori[i - 1].Equals("5K2") || dataHistori[i - 1].Equals("5K3") ||
                dataHistori[i - 1].Equals("STRM") || dataHistori[i - 1].Equals("STRM1") || dataHistori[i - 1].Equals("STRM2") || dataHistori[i - 1].Equals("STRM3") ||
                dataHistori[i - 1].Equals("STR") || dataHistori[i - 1].Equals("STR1") || dataHistori[i - 1].Equals("STR2") || dataHistori[i - 1].Equals("STR3") ||
                dataHistori[i - 1].Equals("JPSTR") || dataHistori[i - 1].Equals("JPSTR1") || dataHistori[i - 1].Equals("JPSTR2") || dataHistori[i - 1].Equals("JPSTR3") ||
                dataHistori[i - 1].Equals("JP5K") || dataHistori[i - 1].Equals("JP5K1") || dataHistori[i - 1].Equals("JP5K2") || dataHistori[i - 1].Equals("JP5K3") ||
                dataHistori[i - 1].Equals("JPRF") || dataHistori[i - 1].Equals("JPRF1") || dataHistori[i - 1].Equals("JPRF2") || dataHistori[i - 1].Equals("JPRF3") ||
                dataHistori[i - 1].Equals("RF4K") || dataHistori[i - 1].Equals("RF4K1") || dataHistori[i - 1].Equals("RF4K2") || dataHistori[i - 1].Equals("RF4K3") ||
                dataHistori[i - 1].Equals("5K4K") || dataHistori[i - 1].Equals("5K4K1") || dataHistori[i - 1].Equals("5K4K2") || dataHistori[i - 1].Equals("5K4K3") ||
                dataHistori[i - 1].Equals("STR4K") || dataHistori[i - 1].Equals("STR4K1") || dataHistori[i - 1].Equals("STR4K2") || dataHistori[i - 1].Equals("STR4K3") ||
                dataHistori[i - 1].Equals("4K4K") || dataHistori[i - 1].Equals("4K4K1") || dataHistori[i - 1].Equals("4K4K2") || dataHistori[i - 1].Equals("4K4K3"))
            {
                dataHistori[i - 1] = "<color=black>" + dataHistori[i - 1] + "</color>";
            }
            // Every 1, 2 and 3 in the label becomes a superscript, e.g. "RF2" shows as "RF²";
            // other digits such as the 5 in "5K" stay as they are.
            availableTable[i - 1].text.text = (dataHistori[i - 1]).Replace("1", "¹").Replace("2", "²").Replace("3", "³");
            // A row labelled "/" has its Button component disabled; any other row has it enabled.
            if (availableTable[i - 1].text.text == "/")
            {
                buttons[i - 1].GetComponentInChildren<Button>().enabled = false;
            }
            else
            {
                buttons[i - 1].GetComponentInChildren<Button>().enabled = true;
            }
        }

        // Selects a round automatically: the first row, or the second when the first row is "/".
        if (availableTable[0].text.text == "/")
        {
            availableTable[1].ButtonClickedFunction();
        }
        else
        {
            availableTable[0].ButtonClickedFunction();
        }
    }

    /// <summary>
    /// Makes every history button interactable and then the chosen one not, so the selected row
    /// takes the button's non-interactable look. id is 1-based.
    /// </summary>
    public void HighLightHistory(int id)
    {
        foreach (Image t in buttons)
        {
            t.GetComponentInChildren<Button>().interactable = true;
        }
        buttons[id - 1].GetComponentInChildren<Button>().interactable = false;
    }

    /// <summary>
    /// Turns a two-digit month into a three-letter name. Any other input is returned unchanged,
    /// e.g. "13" stays "13".
    /// </summary>
    private string MonthConvert(string id)
    {
        string result = id;
        switch (id)
        {
            case "01":
                result = "Jan";
                break;
            case "02":
                result = "Feb";
                break;
            case "03":
                result = "Mar";
                break;
            case "04":
                result = "Apr";
                break;
            case "05":
                result = "May";
                break;
            case "06":
                result = "Jun";
                break;
            case "07":
                result = "Jul";
                break;
            case "08":
                result = "Aug";
                break;
            case "09":
                result = "Sep";
                break;
            case "10":
                result = "Oct";
                break;
            case "11":
                result = "Nov";
                break;
            case "12":
                result = "Dec";
                break;
        }
        return result;
    }
}

/// <summary>
/// Serializable with a public field so JsonUtility can fill it from the "histori" array of the
/// reply.
/// </summary>
[System.Serializable]
public class CekHistori
{
    public HistoriDetail[] histori;
}

/// <summary>
/// Every field arrives as an encrypted string. GetHistory decrypts them in place, except waktu.
/// </summary>
[System.Serializable]
public class HistoriDetail
{
    public string histori;
    public string data;
    public string nama;
    public string win;
    public string tanggal;
    public string waktu;
    public string tutup;
}
