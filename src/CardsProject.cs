/*
 * AllCardsSuitProject collects alternative ways of splitting cards into groups. AddCardListVo
 * appends the same card set to every grouping, and with no groupings yet it records nothing.
 * CardsSuitProject stores one grouping, and GetHands counts its groups.
 */
using System.Collections.Generic;

/// <summary>
/// 全牌組组合
/// </summary>
public class AllCardsSuitProject
{
	public List<CardsSuitProject> m_project = new List<CardsSuitProject>();

	public void AddCardListVo(CardListVo vo)
	{
		foreach(CardsSuitProject item in m_project)
		{
			item.AddCards(vo);
		}
	}

	public void AddProject(CardsSuitProject project)
	{
		m_project.Add(project);
	}

	public void AddProjectList(AllCardsSuitProject allproject)
	{
		foreach (CardsSuitProject item in allproject.m_project)
		{
			AddProject(item);
		}
	}
}

/// <summary>
/// 牌组组合
/// </summary>
public class CardsSuitProject
{
	public List<CardListVo> CardSuitList = new List<CardListVo>();

	public void AddCards(CardListVo vo)
	{
		CardSuitList.Add(vo);
	}

	public int GetHands()
	{
		return CardSuitList.Count;
	}
}
