/*
 * Builds one maze floor as a five-column grid from Map.Items, with a MazeItem for each non-zero
 * entry, optional walls and the player. Clicking an item walks the player to it, and on arrival
 * the item's absolute type chooses between changing floor, finishing the maze or asking the server
 * for a battle. m_bWalking blocks clicks during a walk, and m_bFinish, read from the data or set
 * by a won stairs battle, decides whether type 5 leads upstairs.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// 迷宫的一层：按 Map.Items 摆放格子上的物件与墙，玩家从来时的楼梯出发；
/// 点击物件时玩家走过去，战斗或打开它
/// </summary>
public class Maze : MonoBehaviour
{
	private const int m_n32Columns = 5;
	private const float m_fCellWidth = 120f;
	private const float m_fCellHeight = 100f;

	private MazeShow m_pobjShow;
	private MazeItem m_pobjPlayer;
	private JsonData m_pobjItems;
	private bool m_bFinish;
	private bool m_bWalking;

	public void Init(MazeShow show, JsonData data, bool upStairs)
	{
		m_pobjShow = show;
		m_bWalking = false;
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}

		JsonData map = data["Map"];
		m_pobjItems = map["Items"];
		m_bFinish = map["IsFinish"].Equals(true);

		int start = 0;
		for (int i = 0; i < m_pobjItems.Count; i++)
		{
			int type = int.Parse(m_pobjItems[i].ToString());
			if (type == 0) continue;
			// The player starts on the last cell whose absolute type is 4 when upStairs is true,
			// or 5 otherwise. With no match, the player stays on cell 0.
			if (Mathf.Abs(type) == (upStairs ? 4 : 5)) start = i;

			MazeItem item = CreateItem("Item" + i.ToString("00"), i, type);
			UIButtonMessage msg = item.gameObject.AddComponent<UIButtonMessage>();
			msg.target = gameObject;
			msg.functionName = "OnClickItem";
		}

		if (map.Contains("Walls"))
		{
			for (int i = 0; i < map["Walls"].Count; i++)
			{
				GameObject wall = Instantiate(Resources.Load("GUI/Maze/MazeWall")) as GameObject;
				wall.name = "Wall" + i.ToString("00");
				wall.transform.parent = transform;
				wall.transform.localPosition = CellPosition(i) + new Vector3(m_fCellWidth / 2, 0, 0);
				// Each wall sits on the right edge of its cell and is shown only when its entry is
				// non-zero.
				wall.SendMessage("Show", !map["Walls"][i].Equals(0));
			}
		}

		m_pobjPlayer = CreateItem("Player", start, 0);
	}

	private MazeItem CreateItem(string name, int index, int type)
	{
		GameObject obj = Instantiate(Resources.Load("GUI/Maze/MazeItem")) as GameObject;
		obj.name = name;
		obj.transform.parent = transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = CellPosition(index);
		MazeItem item = obj.GetComponent<MazeItem>();
		// 先 Init 再定深度：玩家的深度规则按类型判断
		item.Init(type, m_bFinish, IsLeft(index));
		item.SetDepth(index / m_n32Columns);
		return item;
	}

	private static Vector3 CellPosition(int index)
	{
		// Cells are laid out row by row: index 7 is column 2, row 1, which gives (240, -100).
		return new Vector3((index % m_n32Columns) * m_fCellWidth, -(index / m_n32Columns) * m_fCellHeight, 0);
	}

	private static bool IsLeft(int index)
	{
		// With five columns, this is true for columns 0 and 1 only.
		return index % m_n32Columns < m_n32Columns / 2;
	}

	private void OnClickItem(GameObject obj)
	{
		if (m_bWalking) return;
		// Skips the four-character Item prefix set in Init to get back the cell index.
		int index = int.Parse(obj.name.Substring(4));
		int type = Mathf.Abs(int.Parse(m_pobjItems[index].ToString()));
		Vector3 target = obj.transform.localPosition;

		m_bWalking = true;
		m_pobjPlayer.StepTo(target, delegate()
		{
			m_bWalking = false;
			m_pobjPlayer.transform.localPosition = target;
			OnArrive(index, type, obj);
		});
	}

	private void OnArrive(int index, int type, GameObject obj)
	{
		switch (type)
		{
			case 4:
				m_pobjShow.DownStairs();
				break;
			case 5:
				if (m_bFinish)
					m_pobjShow.UpStairs();
				else
					Battle(index, type, obj);
				break;
			case 100:
				m_pobjShow.FinishMaze();
				break;
			case 2:
			case 3:
				Battle(index, type, obj);
				break;
		}
	}

	private void Battle(int index, int type, GameObject obj)
	{
		WWWForm form = new WWWForm();
		form.AddField("MapStageId", m_pobjShow.MapID);
		form.AddField("Layer", m_pobjShow.Floor);
		form.AddField("ItemIndex", index);
		form.AddField("manual", 1);
		HttpClient.Instance.Request("maze.php?do=Battle", form, delegate(Response ret)
		{
			// A failed request or a lost battle leaves the maze unchanged.
			if (!ret.Success || !ret.Data["Win"].Equals(1)) return;

			if (type == 2)
			{
				m_pobjShow.RaiseTreasure();
			}
			else
			{
				m_pobjShow.RaiseMob();
			}

			// A won stairs battle keeps the stairs and marks the floor finished, so the next
			// arrival there goes upstairs. Any other won cell is zeroed in the data and its object
			// destroyed.
			if (type == 5)
			{
				m_bFinish = true;
			}
			else
			{
				m_pobjItems[index] = 0;
				Destroy(obj);
			}
		});
	}
}
