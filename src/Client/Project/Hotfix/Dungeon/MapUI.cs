/*
 * Click handlers that open the maze or auto-maze layer for a stage and initialise it once the
 * layer exists.
 */
using UnityEngine;

/// <summary>
/// 地图界面：进入关卡的迷宫或自动迷宫
/// </summary>
public class MapUI : MonoBehaviour
{
	public GameObject m_pobjWrapper;

	private void OnClickMaze(string stageID)
	{
		UISystem.Instance.CreateLayer("Maze/MazeShow", delegate(GameObject layer)
		{
			// The layer receives this MapUI itself.
			layer.GetComponent<MazeShow>().Init(this, stageID, 1);
		});
	}

	private void OnClickAutoMaze(string stageID)
	{
		UISystem.Instance.CreateLayer("Maze/AutoMazeInterface", delegate(GameObject layer)
		{
			layer.GetComponent<AutoMazeInterface>().Init(stageID);
		});
	}
}
