/*
 * Turns the highlight object of each main-scene building on or off. Each Open method only sets the
 * active state of the object assigned to its matching field, so every field must be assigned
 * before that method is called.
 */
using UnityEngine;

/// <summary>
/// 主场景中各建筑的高亮灯光
/// </summary>
public class LightControl : MonoBehaviour
{
	public GameObject m_objStrengthenLight;
	public GameObject m_objAtheleticsLight;
	public GameObject m_objMissionLight;
	public GameObject m_objScrollLight;
	public GameObject m_objSocialsLight;

	public void OpenStrengthenLight(bool open) { m_objStrengthenLight.SetActive(open); }
	public void OpenAtheleticsLight(bool open) { m_objAtheleticsLight.SetActive(open); }
	public void OpenMissionLight(bool open) { m_objMissionLight.SetActive(open); }
	public void OpenScrollLight(bool open) { m_objScrollLight.SetActive(open); }
	public void OpenSocialsLight(bool open) { m_objSocialsLight.SetActive(open); }
}
