/*
 * A history row that, when clicked, shows and highlights its id in HistoryDetail.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class TableHistory : MonoBehaviour
{
    public int id;
    public TextMeshProUGUI text;

    public void ButtonClickedFunction()
    {
        HistoryDetail.instance.UpdateInfo(id);
        HistoryDetail.instance.HighLightHistory(id);
    }
}
