/*
 * Binds grenade items to UI slots, with at most one slot active at a time. Start loads the
 * inspector items and fetches the player controller. SetItemList and Reset enable one slot per
 * item, wire its click to Active and start its cooldown effect. Active deactivates the other
 * slots, activates the chosen one and tells the player to switch grenade.
 */
using UnityEngine;
/// <summary>
/// In-game item list class
/// </summary>
public class InGameItemList : MonoBehaviour {
    public InGameItemSlot[] itemSlots;
    public BaseGrenade[] items;

    PlayerController playerController;
    private void Start () {
        if ( this.items != null && this.items.Length > 0 ) {
            this.SetItemList (this.items);
        }

        // This is fetched after SetItemList runs. Active checks it for null, so a click before
        // this point skips the player switch.
        playerController = Finder.Instance.playerController;
    }

    /* Set item list */
    public void SetItemList (BaseGrenade[] items) {
        // Disable slots
        for ( int i = 0; i < this.itemSlots.Length; i++ )
            this.itemSlots[i].Disable ();

        // Enable slots
        this.items = items;
        // Item i goes to slot i, so there must not be more items than slots or the indexing
        // throws.
        for ( int i = 0; i < items.Length; i++ ) {
            this.itemSlots[i].Enable (items[i], i);
            this.itemSlots[i].onItemSlotClickListener = this.Active;
            this.itemSlots[i].PlayRecuperateEffect (items[i].delay);
        }
    }
    /// <summary>
    /// Unlike SetItemList, this does not disable the slots first, so slots beyond the item count
    /// keep their state.
    /// </summary>
    public void Reset () {
        if ( this.items == null || this.items.Length == 0 )
            return;

        // Enable slots
        for ( int i = 0; i < items.Length; i++ ) {
            this.itemSlots[i].Enable (items[i], i);
            this.itemSlots[i].onItemSlotClickListener = this.Active;
            this.itemSlots[i].PlayRecuperateEffect (items[i].delay);
        }
    }
    // Active slot
    public void Active (int slot) {
        if ( slot >= this.itemSlots.Length )
            return;

        // Clicks on disabled slots are ignored and leave the current selection unchanged.
        if ( !this.itemSlots[slot].IsEnable )
            return;

        // Make all active slot deactive
        for ( int i = 0; i < this.itemSlots.Length; i++ ) {
            if ( this.itemSlots[i] != null && this.itemSlots[i].IsActive && this.itemSlots[i].IsEnable ) {
                this.itemSlots[i].DeActive ();
            }
        }
        // Active slot choosed
        this.itemSlots[slot].Active ();

        if ( playerController != null ) {
            playerController.SwitchGrenade (slot, itemSlots[slot].gameObject);
        }
    }

    /* Active recuperate time effect */
    public void PlayRecuperateEffect (int slot, float time) {
        this.itemSlots[slot].PlayRecuperateEffect (time);
    }
}
