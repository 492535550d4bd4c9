/*
 * Shows the notice once per notice id. Choosing "no" saves the current id, so the box stays hidden
 * until CURR_NOTICE_ID is raised above it.
 */
using UnityEngine;

public class NoticeBox : MonoBehaviour
{
    // Variables
    public GameObject notice_box;
    public KpMessageBox notice_msg_box;
    public tk2dUIScrollableArea scroll;

    // Unity
    private void Start()
    {
        if (KpDB.NoticeId < GameInfo.CURR_NOTICE_ID)
        {
            notice_box.SetActive(true);
            notice_msg_box.on_no = DoNotShowAgain;
            notice_msg_box.Show(Language.Get("NOTICE_TITLE"), Language.Get("NOTICE_MSG"));
            // Measured after Show sets the text, so the scroll range fits the message.
            scroll.ContentLength = scroll.MeasureContentLength();
        }
        else
        {
            notice_box.SetActive(false);
        }
    }

    // Implementations
    private void DoNotShowAgain()
    {
        KpDB.NoticeId = GameInfo.CURR_NOTICE_ID;
        notice_box.SetActive(false);
    }
}
