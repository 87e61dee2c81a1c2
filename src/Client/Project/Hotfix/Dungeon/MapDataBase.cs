/*
 * Looks up stage entries in a JSON table loaded once from Resources and returns each as a new
 * StageData.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// 关卡表：从 Resources/Config/MapStage 读取
/// </summary>
public class MapDataBase : Singleton<MapDataBase>
{
	public class StageData
	{
		public string MapID;
		public int Rank;
	}

	private JsonData m_pobjStages;

	public StageData GetStageData(string stageID)
	{
		if (m_pobjStages == null)
		{
			// Loaded on the first lookup and kept for all later calls.
			m_pobjStages = JsonMapper.ToObject((Resources.Load("Config/MapStage") as TextAsset).text);
		}
		if (!m_pobjStages.Contains(stageID))
		{
			// An unknown stage ID gives null.
			return null;
		}

		StageData stage = new StageData();
		stage.MapID = m_pobjStages[stageID]["MapID"].ToString();
		stage.Rank = int.Parse(m_pobjStages[stageID]["Rank"].ToString());
		return stage;
	}
}
