/*
 * Turns the thieves array from a server reply into a list of entries, each with a dead flag
 * (IsDead equal to "1") and a flee time. Get returns null for an index past the end.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 盗贼（无双）列表：thieves.php?do=GetThieves 返回的数据
/// </summary>
public class ThievesInfo
{
    public class Thief
    {
        public bool isDead;
        public int FleeTime;
    }

    private List<Thief> m_listThieves = new List<Thief>();

    public ThievesInfo(JsonData data)
    {
        for (int i = 0; i < data.Count; i++)
        {
            Thief thief = new Thief();
            thief.isDead = data[i]["IsDead"].ToString() == "1";
            // Every element must carry both IsDead and FleeTime, since the key indexer throws on a
            // missing key.
            thief.FleeTime = int.Parse(data[i]["FleeTime"].ToString());
            m_listThieves.Add(thief);
        }
    }

    public int Count
    {
        get { return m_listThieves.Count; }
    }

    public Thief Get(int index)
    {
        // Only the upper end is checked: a negative index still reaches the list, which throws.
        return index < m_listThieves.Count ? m_listThieves[index] : null;
    }
}
