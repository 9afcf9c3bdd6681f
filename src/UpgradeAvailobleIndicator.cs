/*
 * Sums up several tab indicators into one badge each frame: it first refreshes every tab, then
 * shows the open sprite if any tab has new items, else the upgrade sprite if any tab can upgrade,
 * else hides the badge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeAvailobleIndicator : MonoBehaviour
{
    public Image IndicatorBack;

    public Sprite IconOpen;
    public Sprite IconUpgrade;

    public TabUpgradeIndicator[] TabsIndicators;
    
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update ()
    {
        // calculate state
        for (int i = 0; i < TabsIndicators.Length; i++)
            TabsIndicators[i].UpdateEx();

        // priority: NewItem, Upgrade
        // apply state
        for (int i = 0; i < TabsIndicators.Length; i++)
            if (TabsIndicators[i].WorkState == TabUpgradeIndicator.States.NewItem)
            {
                // Returns at the first match, so NewItem wins over Upgrade whatever the tab order.
                IndicatorBack.enabled = true;
                IndicatorBack.sprite = IconOpen;
                return;
            }

        for (int i = 0; i < TabsIndicators.Length; i++)
            if (TabsIndicators[i].WorkState == TabUpgradeIndicator.States.Upgrade)
            {
                IndicatorBack.enabled = true;
                IndicatorBack.sprite = IconUpgrade;
                return;
            }

        IndicatorBack.enabled = false;
    }
}
