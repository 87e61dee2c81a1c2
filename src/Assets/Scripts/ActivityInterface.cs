/*
 * Builds the activity list from server data: Enter requests the activity info, and on a successful
 * reply with data, Init shows the server time and rebuilds the grid with one label per activity
 * name.
 */
using System;
using UnityEngine;
using LitJson;

/// <summary>
/// 活动界面：列出活动与服务器时间
/// </summary>
public class ActivityInterface : MonoBehaviour
{
	public UIGrid m_pobjGrid;
	public UILabel m_labelServerTime;

	public void Init(JsonData activities, DateTime serverTime)
	{
		m_labelServerTime.text = serverTime.ToString("yyyy-MM-dd HH:mm");
		// Old rows are destroyed first, so a second Init replaces the list instead of adding to
		// it.
		foreach (Transform child in m_pobjGrid.transform)
		{
			Destroy(child.gameObject);
		}
		for (int i = 0; i < activities.Count; i++)
		{
			// Row names are zero-padded to two digits, such as Activity00 and Activity01, so they
			// sort in the order they were added.
			GameObject obj = new GameObject("Activity" + i.ToString("00"));
			obj.transform.parent = m_pobjGrid.transform;
			obj.transform.localScale = Vector3.one;
			obj.AddComponent<UILabel>().text = activities[i]["Name"].ToString();
		}
		m_pobjGrid.Reposition();
	}

	public void Enter()
	{
		HttpClient.Instance.Request("activity.php?do=ActivityInfo", null, delegate(Response ret)
		{
			// A failed or empty reply leaves the list as it was.
			if (ret.Success && ret.Data != null)
			{
				Init(ret.Data, ret.ServerTime);
			}
		});
	}

	void OnClickClose()
	{
		UISystem.Instance.Backward(gameObject);
	}
}
