/*
 * Shows one held exchange ticket: its name and its held count, each built from a localized format
 * string, plus its icon. Each UI element is optional and is skipped when it is not assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using Ionic.Zip;

public class PossessionExchangeTicketsItem : MonoBehaviour {

    public Text e_ticketName;
    public Text e_ticketNam;
    public RawImage e_costIcon;

	public void SetParam(ItemData item_data,ItemStack item_stack)
	{
		// With no item data nothing is updated, so the texts and icon keep whatever they showed
		// before.
		if (item_data == null) {
			return;
		}

        if (e_ticketName != null)
        {
            e_ticketName.text = string.Format(
                TextDataManager.Change("MSG_TICKET_T_TICKET_POSSESSION"), 
                item_data.name
                );
        }

        if (e_ticketNam != null)
        {
            // A null stack means none are held, so the count is shown as "0" with the same format
            // string that the held case uses.
            if(item_stack == null)
            {
                e_ticketNam.text = string.Format(
                    TextDataManager.Change("MSG_TICKET_T_TICKET_POSSESSION02"),
                    "0"
                );
            }
            else
            {
                e_ticketNam.text = string.Format(
                    TextDataManager.Change("MSG_TICKET_T_TICKET_POSSESSION02"),
                    item_stack.cnt.ToString()
                );        
            }
        }


        if (e_costIcon != null) {
            // Replaces the icon texture on every call with the result of item_data.LoadIcon().
            e_costIcon.texture=item_data.LoadIcon();
        }

	}

}
