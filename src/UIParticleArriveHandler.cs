/*
 * Receives particles' payloads at a target anchor and applies them to the player according to
 * Type. Arrive(double) pulses the attached Animation when idle, plays ArriveSFX for most currency
 * types and adds the value to the matching player counter or queues a notification.
 * Arrive(InventoryItem) marks boss-item notifications as arrived or grants the item.
 */
using UnityEngine;
using UnityEngine.UI;

using GameLogicEngine;

using System;

public class UIParticleArriveHandler : MonoBehaviour 
{
	public enum Types
	{
		Money,
		Tokens,
		PreTokens,
		XP,
		Skill,
		BossBox,
		Idle,
		InventoryItem,
		Gems,
		Medal,
        AdsChest
    }
    /// <summary>
    /// Set in Start; stays null without an Animation component, and Arrive then skips the pulse.
    /// </summary>
    Animation anim;

    public string AnimationName;
	public RectTransform ArriveAnchor;
	public Types Type;
	void Start () 
	{
		anim  = GetComponent<Animation>();
	}

	// Update is called once per frame
	void Update () 
	{
	    
	}

    public void Arrive(InventoryItem item) {
        // Types other than BossBox and InventoryItem ignore the item.
        switch (Type) {
            case Types.BossBox:
               BossItemNotification notification =  NotificationPanel.Instance.GetBossItemNotification(item);
                if(notification!=null)
                {
                    notification.SetArrived();
                }
              
                break;
            case Types.InventoryItem:

				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

                Engine.Instance.Player.AddInventoryItem(item);
                break;
        }
    }

    public AudioSampleDescriptor ArriveSFX;

    public void Arrive(double value) {
        // Not restarted while playing, so a stream of arriving particles does not reset the pulse
        // each time.
        if (anim != null && !anim.isPlaying) {
            anim.Play();
        }
        switch (Type) {
            case Types.Money:
				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

                Engine.Instance.Player.Money.Add(value);
                break;
            case Types.Tokens:
				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

                Engine.Instance.Player.Tokens.Add(value);
                break;
            case Types.PreTokens:
				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

                Engine.Instance.Player.PreTokens.Add(value);
                break;
            case Types.XP:
				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

                Engine.Instance.Player.AddXP(value);
                break;
            case Types.Skill:

                break;
            case Types.BossBox:

                break;
            case Types.Idle:

                break;
            case Types.InventoryItem:

                break;
            // Gems only plays the sound; the value is not added here.
            case Types.Gems:
				GUIAudioManager.Instance.Play(ArriveSFX, GUIAudioManager.Chanel.ResourcesArrive);

				break;
            case Types.AdsChest:
                // Ignores the value and queues one new notification per arriving particle.
                AdsChestNotification notification = new AdsChestNotification();
                NotificationPanel.Instance.AddNotification(notification);
                break;
            // Unlike the other currencies, no arrival sound is played.
            case Types.Medal:
				Engine.Instance.Player.OfficerMedals.Add(value);
				break;
            default:
                // Every declared Types member has a case, so only an out-of-range value cast to
                // Types reaches this.
                throw new Exception("Undefined type");
        }
    }
}
