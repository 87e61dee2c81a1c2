/*
 * Turns a wall's sprite on or off through its private Show method.
 */
using UnityEngine;

public class MazeWall : MonoBehaviour
{
	public UISprite m_pobjSprite;

	private void Show(bool show)
	{
		m_pobjSprite.gameObject.SetActive(show);
	}
}
