/*
 * Shows an equipment type's name on both the normal and the selected label and toggles the
 * selected-state object. A click plays the click sound and passes the stored type to the handler
 * set through SetOnSelectHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class EquipmentFactoryTabViewComponent : MonoBehaviour
{
    private EquipmentType _type;

    public Text text;
    public Text selectedText;
    public GameObject selectedStateObj;

    private OnSelectHandler onSelectHandler;

    public delegate void OnSelectHandler(EquipmentType type);
    public void SetOnSelectHandler(OnSelectHandler handler)
    {
        this.onSelectHandler = handler;
    }

    public void Render(EquipmentType t, bool isSelected)
    {
        this._type = t;
        this.text.text = t.Name;
        this.selectedText.text = t.Name;
        this.SetSelected(isSelected);
    }

    public EquipmentType GetEquipmentType()
    {
        return this._type;
    }

    public void SetSelected(bool isSelected)
    {
        this.selectedStateObj.SetActive(isSelected);
    }

    public void OnClick()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // With no handler set, a click only plays the sound.
        if (this.onSelectHandler != null)
        {
            this.onSelectHandler(this._type);
        }
    }

}
