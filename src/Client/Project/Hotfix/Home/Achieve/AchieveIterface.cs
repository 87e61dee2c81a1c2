/*
 * Builds the achievement list in two server steps. OnLoad requests the achievement definitions.
 * OnAckGetAchievement makes one row per definition and then asks for the user's progress.
 * OnAckGetUserAchievement marks each row, renames completed rows so they sort first, and shows the
 * number completed. The loading display stays up until the second reply, or until the first reply
 * fails.
 */
using UnityEngine;


public class AchieveIterface : MonoBehaviour
{
	GameObject[] m_objAchievement;
	public GameObject m_objAchievementPrefab;

	public UIGrid m_objListGrids;
	public UILabel m_labelCnt;


	void OnLoad(UISystem.LoadOperation op)
	{
		op.bInLoading = true;
		HttpClient.Instance.Request("achievement.php?do=GetAchievement", null, OnAckGetAchievement);
		UISystem.Instance.ShowLoading(gameObject);
	}

	void OnAckGetAchievement(Response res)
	{
		if (res.NetError || !res.Success) 
		{
			UISystem.Instance.OnLoadOK(gameObject);
			UISystem.Instance.Backward(gameObject);

			return;
		}

		// The progress reply indexes into m_objAchievement, so that array must be filled before it
		// is handled.
		HttpClient.Instance.Request("achievement.php?do=GetUserAchievement", null, OnAckGetUserAchievement);

		m_objAchievement = new GameObject[res.Data["Achievement"].Count];
		for (int i = 0; i < m_objAchievement.Length; i++)
		{
			m_objAchievement[i] = GameObject.Instantiate (m_objAchievementPrefab) as GameObject;
			m_objAchievement[i].transform.parent = m_objListGrids.gameObject.transform;
			m_objAchievement[i].transform.localScale = Vector3.one;
			m_objAchievement[i].transform.localPosition = new Vector3(0f, 0f, 0f);
			// Zero padding keeps name order the same as index order: "00000002" sorts before
			// "00000010".
			m_objAchievement[i].name = (i + 1).ToString("00000000");
			m_objAchievement[i].GetComponent<AchieveRecord>().Init(res.Data["Achievement"][i]);
		}
		m_objListGrids.Reposition();
	}

	void OnAckGetUserAchievement(Response res)
	{
		UISystem.Instance.OnLoadOK(gameObject);
		if (res.NetError || !res.Success) 
		{
			UISystem.Instance.Backward(gameObject);
			return;
		}

		int cnt = 0;
		for (int i = 0; i < res.Data["Achievement"].Count; i++)
		{
			// AchievementId is 1-based and is used as an index into the definition order, so ID 1
			// maps to row 0.
			int id = int.Parse(res.Data["Achievement"][i]["AchievementId"].ToString()) - 1;
			if (m_objAchievement[id].GetComponent<AchieveRecord>().Select (res.Data["Achievement"][i]["Num"].ToString()))
			{
				cnt++;
				// The prefix puts completed rows first by name. "000000000003" beats "00000001" at
				// the eighth character, where '0' is less than '1'.
				m_objAchievement[id].name = "0000" + m_objAchievement[id].name;
			}
		}
		m_objListGrids.Reposition();
		// Completed rows over all rows, for example "3/20".
		m_labelCnt.text = cnt.ToString() + "/" + m_objAchievement.Length.ToString();
	}

	void OnClickBack()
	{
		UISystem.Instance.Backward(gameObject);
	}

	void OnClickHelp()
	{
		// The help window loads asynchronously and is attached in front of this page at z -500,
		// with topic 17.
		ResourceSystem.Load("GUI/CommonWindows/HelpInfoUI", (Object prefab) =>
		{
			GameObject helpUI = Instantiate(prefab) as GameObject;
			helpUI.GetComponent<HelpInfoUI>().Init(17);
			helpUI.transform.parent = gameObject.transform;
			helpUI.transform.localScale = Vector3.one;
			helpUI.transform.localPosition = new Vector3(0f, 0f, -500f);
		});
	}
}
