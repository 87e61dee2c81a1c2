/*
 * Shows one floor of a maze. Init asks the server for the floor's data. An empty stage ID means
 * the mystic maze by layer; otherwise the request uses the stage's map ID and the layer. OnGetMaze
 * fills the counters and labels, then gives the data to Maze with the direction of travel.
 * DownStairs and UpStairs rerun Init for the next floor. RaiseTreasure and RaiseMob update the
 * counts as items are taken. The two-argument Init reuses the stored MapUI, so the three-argument
 * form must run first.
 */
using LitJson;
using UnityEngine;

public class MazeShow : MonoBehaviour
{
	public Maze m_pobjMaze;
	public StringIDLabel m_pobjName;
	public UISprite m_pobjDoor;
	public UILabel m_pobjLabelFloor;
	public UILabel m_pobjLabelTreasure;
	public UILabel m_pobjLabelMob;

	private string m_strStageID;
	private string m_strMapID;
	private int m_n32Floor;
	private int m_n32TreasureCount;
	private int m_n32TreasureMax;
	private int m_n32MobCount;
	private int m_n32MobMax;
	private JsonData m_pobjMazeData;
	/// <summary>
	/// Starts true. The stairs methods set it before they reload, and OnGetMaze passes it to
	/// Maze.Init.
	/// </summary>
	private bool m_bUpStairs = true;
	private MapUI m_mapUI;

	public string StageID { get { return m_strStageID; } }
	public string MapID { get { return m_strMapID; } }
	public int Floor { get { return m_n32Floor; } }
	/// <summary>
	/// This parses the stored reply on every read, so it only works after OnGetMaze has stored
	/// data.
	/// </summary>
	public int FloorMax { get { return int.Parse(m_pobjMazeData["TotalLayer"].ToString()); } }
	public int TreasureCount { get { return m_n32TreasureCount; } set { m_n32TreasureCount = value; } }
	public int TreasureMax { get { return m_n32TreasureMax; } }
	public int MobCount { get { return m_n32MobCount; } set { m_n32MobCount = value; } }
	public int MobMax { get { return m_n32MobMax; } }
	/// <summary>
	/// These use equality, so they are true only when the counts exactly reach the maximum.
	/// </summary>
	public bool AllTreasureGot { get { return TreasureCount == TreasureMax; } }
	public bool AllMobSlain { get { return MobCount == MobMax; } }

	public void Init(string stageID, int layer)
	{
		Init(m_mapUI, stageID, layer);
	}

	public void Init(MapUI mapUI, string stageID, int layer)
	{
		m_mapUI = mapUI;

		// A null or empty stage ID selects the mystic maze. Map ID is set to "100" and the stage
		// ID stays empty, so the stairs methods re-enter this branch.
		if (string.IsNullOrEmpty(stageID))
		{
			// 天城秘境入口
			WWWForm www = new WWWForm();
			www.AddField("Layer", layer.ToString());
			HttpClient.Instance.Request("maze.php?do=MysticMazeInfo", www, OnGetMaze);
			m_n32Floor = layer;
			m_strMapID = "100";
			m_strStageID = stageID;
			m_pobjName.stringID = "Crossing_mysticmaze_1";
		}
		else
		{
			m_strStageID = stageID;
			MapDataBase.StageData stage = Singleton<MapDataBase>.Instance.GetStageData(stageID);
			m_strMapID = stage.MapID;
			m_n32Floor = layer;
			// The title key is built from the map ID and the 1-based rank. Map "5" with rank 0
			// gives "Crossing5_1".
			m_pobjName.stringID = "Crossing" + MapID + "_" + (stage.Rank + 1);
			UISystem.Instance.ShowLoading(gameObject);

			WWWForm www = new WWWForm();
			www.AddField("MapStageId", MapID);
			www.AddField("Layer", layer);

			HttpClient.Instance.Request("maze.php?do=Info", www, OnGetMaze);
		}
	}

	private void OnLoad(UISystem.LoadOperation op)
	{
		op.bInLoading = true;
	}

	private void OnTestLogin()
	{
		Init("13", 1);
	}

	private void OnGetMaze(Response ret)
	{
		UISystem.Instance.OnLoadOK(gameObject);
		// On a failed reply the page goes back, and no fields are changed.
		if (!ret.Success)
		{
			UISystem.Instance.Backward(gameObject);
			return;
		}

		m_pobjMazeData = ret.Data;
		m_n32TreasureMax = int.Parse(m_pobjMazeData["BoxNum"].ToString());
		// Counts already taken are the total minus the remaining: BoxNum 6 with RemainBoxNum 2
		// gives 4, shown as "4/6".
		m_n32TreasureCount = m_n32TreasureMax - int.Parse(m_pobjMazeData["RemainBoxNum"].ToString());
		m_n32MobMax = int.Parse(m_pobjMazeData["MonsterNum"].ToString());
		m_n32MobCount = m_n32MobMax - int.Parse(m_pobjMazeData["RemainMonsterNum"].ToString());
		m_pobjLabelFloor.text = Floor + "/" + FloorMax;
		// The door shows only on floor 1.
		m_pobjDoor.gameObject.SetActive(Floor == 1);
		m_pobjLabelTreasure.text = TreasureCount + "/" + TreasureMax;
		m_pobjLabelMob.text = MobCount + "/" + MobMax;
		m_pobjMaze.Init(this, ret.Data, m_bUpStairs);
		DebugLog.Log(ret.Data.ToJson());
		Singleton<GuideSystem>.Instance.OnEvent(GuideCondition.EnterMazeEntrance, m_mapUI.m_pobjWrapper);
	}

	public void DownStairs()
	{
		// Going down from floor 1, or up past the top floor, is ignored.
		if (Floor <= 1) return;
		m_bUpStairs = false;
		Init(StageID, Floor - 1);
	}

	public void UpStairs()
	{
		if (Floor >= FloorMax) return;
		m_bUpStairs = true;
		Init(StageID, Floor + 1);
	}

	public void RaiseTreasure()
	{
		++TreasureCount;
		m_pobjLabelTreasure.text = TreasureCount + "/" + TreasureMax;
	}

	public void RaiseMob()
	{
		++MobCount;
		m_pobjLabelMob.text = MobCount + "/" + MobMax;
	}

	public void FinishMaze()
	{
	}

	public void Backward()
	{
		UISystem.Instance.Backward(gameObject);
	}
}
