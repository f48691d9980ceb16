using UnityEngine;

// One row of the friend list: the check box shows the friend's name and reports each change to
// the list manager by player id.
public class FriendInfoItem : MonoBehaviour
{
    public InteractiveCheckBox checkBox;
    public UITexture profileTexture;

    GoogleFriendListManager manager;
    // The state last reported; the manager counts each report as a toggle.
    bool isChecked;

    public void SetItem(GoogleFriendListManager manager, GooglePlayerTemplate gpt, bool isChecked)
    {
        this.manager = manager;
        this.isChecked = isChecked;
        checkBox.uitoggle.value = isChecked;
        checkBox.SetCallbackMethod(OnToggled, gpt == null ? string.Empty : gpt.name, gpt == null ? string.Empty : gpt.playerId);
        profileTexture.mainTexture = (gpt != null && gpt.hasIconImage) ? gpt.icon : manager.defaultProfileIcon;
    }

    public void SetCheckBox(bool isChecked)
    {
        checkBox.uitoggle.value = isChecked;
    }

    // The toggle reports each change, also the values that SetItem and SetCheckBox set
    // themselves; the guard lets only a change the player made reach the manager.
    void OnToggled(string playerId)
    {
        if (checkBox.uitoggle.value == isChecked)
            return;

        isChecked = checkBox.uitoggle.value;
        manager.ClickedCheckBox(playerId);
    }
}
