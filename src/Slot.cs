/*
 * Wires each active child UIButton's click to the wait-room center's SlotControl method, setting
 * the delegate's first parameter to that button's MultiPlayWaitRoomCenterButtons component before
 * adding it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Slot : UIBase
{
	void Start ()
	{
        EventDelegate callback = new EventDelegate(UIManager.Instance.GetMultiPlayWaitRoomCenter(), "SlotControl");
        List<UIButton> uiButtonList = new List<UIButton>();
	    GetComponentsInChildren(false, uiButtonList);

	    for (int i=0; i<uiButtonList.Count; ++i)
	    {
	        callback.parameters[0] = MakeParameter(uiButtonList[i].gameObject.GetComponent<MultiPlayWaitRoomCenterButtons>(), typeof (MultiPlayWaitRoomCenterButtons));
            EventDelegate.Add(uiButtonList[i].onClick, callback);
	    }
	}
}
