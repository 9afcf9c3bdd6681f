using System.Collections.Generic;
using UnityEngine;
using GameLogicEngine;

/// <summary>
/// Raid screen with its research store: one row per bonus for sale, shown with the
/// GameConfig.RaidPanelStore item of the bonus type and bought with tokens.
/// </summary>
public class RaidPanel : MonoBehaviour
{
    public StoreItemController RowPrefab;
    public Transform Container;

    private List<StoreItemController> Rows = new List<StoreItemController>();

    void OnEnable()
    {
        UpdateList();
    }

    void UpdateList()
    {
        foreach (StoreItemController row in Rows)
        {
            Destroy(row.PreInitDesc);
            Destroy(row.gameObject);
        }
        Rows.Clear();

        foreach (BonusData bonus in Engine.Instance.BonusLib.BonusesForSale)
        {
            // A copy of the store item carries this bonus's price and size.
            StoreItemDesc desc = Instantiate(GameConfig.Instance.GetRaidPanelStoreItems(bonus.type));
            desc.Price = bonus.Price;
            desc.ItemValue = bonus.size;

            StoreItemController row = Instantiate(RowPrefab, Container);
            row.SetItemDesc(desc);
            int id = bonus.id;
            row.BuyButton.onClick.AddListener(() => Buy(id));
            Rows.Add(row);
        }
    }

    void Buy(int id)
    {
        Engine.Instance.BuyBonus(id);
        UpdateList();
    }

    public void Close()
    {
        GUIAudioManager.Instance.Play(GUIAudioManager.Instance.PanelMovingClose, GUIAudioManager.Chanel.Common);
        gameObject.SetActive(false);
    }
}
