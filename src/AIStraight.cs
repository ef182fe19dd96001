using System.Collections.Generic;

/// <summary>
/// One straight window found in a hand: the cards of each of its five numbers, in window order,
/// and the number that decides the straight's rank.
/// </summary>
public class AIStraight
{
    public enCardNum CompareNum { get; set; }

    public Dictionary<enCardNum, List<CardVo>> Cards = new Dictionary<enCardNum, List<CardVo>>();

    public List<List<CardVo>> GetList()
    {
        return new List<List<CardVo>>(Cards.Values);
    }
}
