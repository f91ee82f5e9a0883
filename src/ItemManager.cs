using UnityEngine;

/// <summary>
/// The hero's pick-ups: the magnet draws coins in for Common.ItemMagnetTime seconds, the dash runs
/// for Common.ItemDashTime, the treasure gives Common.ItemTreasureCoinNum coins and the spin adds
/// to the slot machine. Levels are the bought item levels. An item may stand on every
/// ITEM_ROAD_STEP-th road while no magnet runs.
/// </summary>
public class ItemManager
{
    public static int ITEM_ROAD_STEP = 2;

    public bool m_bSorbCoin = false;
    private float m_MagnetTimer = 0.0f;

    public void Update()
    {
        if (!m_bSorbCoin)
        {
            return;
        }
        m_MagnetTimer -= Time.deltaTime;
        if (m_MagnetTimer <= 0)
        {
            RoleLogic.m_pIns.SetEnableSorbCoin(false);
        }
    }

    public void EndAllItem()
    {
        m_MagnetTimer = 0.0f;
        RoleLogic.m_pIns.SetEnableSorbCoin(false);
    }

    public void AddItem(Item_Type type)
    {
        switch (type)
        {
            case Item_Type.Item_Magnet:
                m_MagnetTimer = Common.ItemMagnetTime(PlayerPrefs.GetInt("ITEM_Magnet", Common.ProfileOne));
                RoleLogic.m_pIns.SetEnableSorbCoin(true);
                break;
            case Item_Type.Item_Dash:
                SpeedManager.m_pIns.StartDash(Common.ItemDashTime(PlayerPrefs.GetInt("ITEM_Dash", Common.ProfileOne)));
                break;
            case Item_Type.Item_Treasure:
                int coins = Common.ItemTreasureCoinNum(PlayerPrefs.GetInt("ITEM_TreasureBox", Common.ProfileOne));
                GameUIController.m_pIns.m_CoinNum += coins;
                GameUIController.m_pIns.UpdateGameNumberDisplay();
                GameUIController.m_pIns.ShowRewardCoinTip(coins);
                break;
            case Item_Type.Item_Spin:
                UI_SlotMachine.m_pIns.AddSpinNum(Common.ItemSpinNum);
                break;
            default:
                GameUIController.m_pIns.AddItem(type, 1);
                break;
        }
        SoundController.m_pIns.PlaySoundByName("GetItem");
    }

    public bool BeCanCreateItem(int roadCounter)
    {
        return !m_bSorbCoin && roadCounter % ITEM_ROAD_STEP == 0;
    }
}
