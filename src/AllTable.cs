/*
 * Lists the tables of one room chosen by a toggle. ActivateWindow picks the first toggle that is
 * on, sets the room sprite and opens the window; OpenWindow then starts the ShowTable coroutine,
 * which posts the encrypted room name, parses the JSON reply into meja and fills pooled
 * TableDetail rows with decrypted values. CekMeja blocks a second request until the current one
 * ends, either on a connection error or one frame after the rows are filled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Root of the JSON reply; JsonUtility fills its meja field from an array named "meja" in the
/// response.
/// </summary>
[System.Serializable]
public class MejaArray
{
    public MejaDetail[] meja;
}

/// <summary>
/// One table as sent by the server; every field arrives encrypted and is decrypted in ShowTable.
/// </summary>
[System.Serializable]
public class MejaDetail
{
    public string meja;
    public string username;
    public string royalflush;
    public string fiveking;
    public string strflush;
    public string fourking;
    public string histori;
}

public class AllTable : MonoBehaviour
{
    [SerializeField]
    private GameObject loading;

    [SerializeField]
    private GameObject WindowToActivate;

    [SerializeField]
    private GameObject tableToSpawn;

    [SerializeField]
    private Transform tableArea;

    public GameObject tablePilihan, tableDetail;

    /// <summary>
    /// Reused row pool: rows are hidden before each fill and new ones are instantiated only when
    /// the reply holds more tables than the pool, so rows beyond the reply stay hidden.
    /// </summary>
    public List<TableDetail> DetailTable;

    public MejaArray meja;

    public static AllTable instance;

    public Toggle Room1000c, Room2000c, Room5000c, Roomx2, Roomx5, Roomx10, Roomx20;

    [SerializeField]
    private Image Room;

    /// <summary>
    /// Indexed 0 to 6 in toggle order, so it needs at least seven sprites.
    /// </summary>
    [SerializeField]
    private Sprite[] PilihanRoom;

    /// <summary>
    /// True when no room request is running; ActivateWindow does nothing while it is false.
    /// </summary>
    private bool CekMeja = true;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Clears every room toggle each time the object is enabled, so no room counts as chosen
        // until one is picked again.
        Room1000c.isOn = false;
        Room2000c.isOn = false;
        Room5000c.isOn = false;
        Roomx2.isOn = false;
        Roomx5.isOn = false;
        Roomx10.isOn = false;
        Roomx20.isOn = false;
    }

    public void ActivateWindow()
    {
        // Toggles are tested in this fixed order and only the first one that is on is used; with
        // none on, nothing happens.
        if (Room1000c.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[0];
                OpenWindow("1000c");
            }
        }
        else if (Room2000c.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[1];
                OpenWindow("2000c");
            }
        }
        else if (Room5000c.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[2];
                OpenWindow("5000c");
            }
        }
        else if (Roomx2.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[3];
                OpenWindow("5000c x2");
            }
        }
        else if (Roomx5.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[4];
                OpenWindow("5000c x5");
            }
        }
        else if (Roomx10.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[5];
                OpenWindow("5000c x10");
            }
        }
        else if (Roomx20.isOn == true)
        {
            if (CekMeja == true)
            {
                CekMeja = false;
                Room.sprite = PilihanRoom[6];
                OpenWindow("5000c x20");
            }
        }
    }

    void OpenWindow(string Room)
    {
        WindowToActivate.SetActive(true);
        StartCoroutine(ShowTable(Room));
    }

    public IEnumerator ShowTable(string Room)
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        // The multiplier rooms send only their suffix, for example "x5", while RoomTableSelected
        // keeps the full name "5000c x5".
        if(Room == "5000c x2")
        {
            DataGlobal.instance.RoomTableSelected = "5000c x2";
            form.AddField("room", AESEncrypt.Encrypt("x2"));
        }
        else if (Room == "5000c x5")
        {
            DataGlobal.instance.RoomTableSelected = "5000c x5";
            form.AddField("room", AESEncrypt.Encrypt("x5"));
        }
        else if (Room == "5000c x10")
        {
            DataGlobal.instance.RoomTableSelected = "5000c x10";
            form.AddField("room", AESEncrypt.Encrypt("x10"));
        }
        else if (Room == "5000c x20")
        {
            DataGlobal.instance.RoomTableSelected = "5000c x20";
            form.AddField("room", AESEncrypt.Encrypt("x20"));
        }
        else
        {
            DataGlobal.instance.RoomTableSelected = Room;
            form.AddField("room", AESEncrypt.Encrypt(Room));
        }
        WWW PilihRoom = new WWW(DataStatic.PilihRoom, form);
        yield return PilihRoom;
        // On a failed request the guard is reset so the player can try again; rows already shown
        // stay as they were.
        if (!string.IsNullOrEmpty(PilihRoom.error))
        {
            loading.SetActive(false);
            CekMeja = true;
            PeringatanPlay.instance.PopupText("KONEKSI GAGAL\nSILAHKAN COBA LAGI");
            yield break;
        }
        // The whole reply replaces meja; a reply with no tables leaves every row hidden.
        meja = JsonUtility.FromJson<MejaArray>(PilihRoom.text);
        foreach(TableDetail tb in DetailTable)
        {
            tb.gameObject.SetActive(false);
        }
        for (int i = 0; i < meja.meja.Length; i++)
        {
            // True exactly when i equals DetailTable.Count, so one row is added for each missing
            // index.
            if((DetailTable.Count - 1 < i))
            {
                TableDetail spawned = Instantiate(tableToSpawn, tableArea).GetComponent<TableDetail>();
                DetailTable.Add(spawned);
            }
            DetailTable[i].gameObject.SetActive(true);
            // meja and username are overwritten in the stored array with their decrypted text; the
            // other fields are decrypted straight into the labels.
            meja.meja[i].meja = AESEncrypt.Decrypt(meja.meja[i].meja);
            // Table numbers are padded to three digits: "7" becomes "007", "42" becomes "042" and
            // "123" stays as is. The decrypted text must parse as an integer.
            if (int.Parse(meja.meja[i].meja) < 10)
            {
                DetailTable[i].meja.text = "00" + meja.meja[i].meja;
            }
            else if(int.Parse(meja.meja[i].meja) > 9 && int.Parse(meja.meja[i].meja) < 100)
            {
                DetailTable[i].meja.text = "0" + meja.meja[i].meja;
            }
            else
            {
                DetailTable[i].meja.text = meja.meja[i].meja;
            }
            meja.meja[i].username = AESEncrypt.Decrypt(meja.meja[i].username);
            // A decrypted value equal to the text "null" is shown as an empty name.
            if (meja.meja[i].username != "null")
            {
                DetailTable[i].username.text = meja.meja[i].username;
            }
            else
            {
                DetailTable[i].username.text = "";
            }
            DetailTable[i].royalflush.text = AESEncrypt.Decrypt(meja.meja[i].royalflush);
            DetailTable[i].fiveking.text = AESEncrypt.Decrypt(meja.meja[i].fiveking);
            DetailTable[i].strflush.text = AESEncrypt.Decrypt(meja.meja[i].strflush);
            DetailTable[i].fourking.text = AESEncrypt.Decrypt(meja.meja[i].fourking);
            DetailTable[i].history.text = AESEncrypt.Decrypt(meja.meja[i].histori);
            string his = "";
            // Rebuilds the history word by word: listed tokens are wrapped in black rich-text tags
            // and every word gets a leading space, so the result starts with a space.
            string[] cek = DetailTable[i].history.text.Split(' ');
            for (int j = 0; j < cek.Length; j++)
            {
                if (cek[j].Equals("RFM") || cek[j].Equals("RFM1") || cek[j].Equals("RFM2") || cek[j].Equals("RFM3") || cek[j].Equals("RF") || cek[j].Equals("RF1") || cek[j].Equals("RF2") || cek[j].Equals("RF3") || cek[j].Equals("5KM") || cek[j].Equals("5KM1") || cek[j].Equals("5KM2") || cek[j].Equals("5KM3") || cek[j].Equals("5K") || cek[j].Equals("5K1") || cek[j].Equals("5K2") || cek[j].Equals("5K3") || cek[j].Equals("STRM") || cek[j].Equals("STRM1") || cek[j].Equals("STRM2") || cek[j].Equals("STRM3") || cek[j].Equals("STR") || cek[j].Equals("STR1") || cek[j].Equals("STR2") || cek[j].Equals("STR3") || cek[j].Equals("JPSTR") || cek[j].Equals("JPSTR1") || cek[j].Equals("JPSTR2") || cek[j].Equals("JPSTR3") || cek[j].Equals("JP5K") || cek[j].Equals("JP5K1") || cek[j].Equals("JP5K2") || cek[j].Equals("JP5K3") || cek[j].Equals("JPRF") || cek[j].Equals("JPRF1") || cek[j].Equals("JPRF2") || cek[j].Equals("JPRF3"))
                {
                    cek[j] = "<color=black>" + cek[j] + "</color>";
                }
                his += " " + cek[j];
            }
            // Every 1, 2 and 3 in the rebuilt text becomes a superscript, so "RF1 AB" turns into "
            // <color=black>RF¹</color> AB".
            DetailTable[i].history.text = his.Replace("1", "¹").Replace("2", "²").Replace("3", "³");
        }
        loading.SetActive(false);
        // The guard is released one frame after loading is hidden.
        yield return null;
        CekMeja = true;
    }
}
