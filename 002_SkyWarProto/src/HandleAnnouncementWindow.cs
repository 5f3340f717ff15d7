/*
 * Shows an announcement's title and body when it is passed as the first open parameter. A click on
 * the object named close_btn plays the click sound and closes the window.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SkyWarProto;
using System.Collections.Generic;
public class HandleAnnouncementWindow : BaseWindow
{
    [System.Serializable]
    public class AnnouncementWindowParam
    {
        public Text Title;
        public Text Content;
    }

    public AnnouncementWindowParam UsedUI;

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        // Gives the "panel" child the shared common UI animator.
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        InitWindowdetail(theParams);
    }

    private void InitWindowdetail(params object[] theParams)
    {
        // Null or empty parameters leave the labels unchanged.
        if (theParams == null || theParams.Length <= 0)
            return;
        // The first parameter must be an Announcement. Anything else becomes null through the as
        // cast and throws on field access.
        Announcement announcement = theParams[0] as Announcement;
        SetLabel(UsedUI.Title, announcement.sztitle);
        SetLabel(UsedUI.Content, announcement.szbody);
    }

    /// <summary>
    /// Static map from sender name to action code, shared by every instance and built on the first
    /// click.
    /// </summary>
    static Dictionary<string, int> pa;
    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data = null)
    {
        base.OnPointerClick(eventData, sender, data);
        string pname = sender.name;
        if (pname == null)
            return;
        if (pa == null)
        {
            pa = new Dictionary<string, int>(1)
            {
                {"close_btn",0}
            };
        }
        int v;
        // Names missing from the map are ignored.
        if (pa.TryGetValue(pname, out v))
        {
            switch (v)
            {
                case 0:
                    TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
                    TCoreSystem<UISys>.Instance.CloseWindow(this, true, WindowFlag.None);
                    break;
                default:
                    break;
            }
        }
    }
}
