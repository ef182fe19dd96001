using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The card rules as the game judges them: CardRule with B2Rule installed, B2RuleUtil for the hands.
public class CardRuleTests
{
    static CardRuleTests()
    {
        CardRule.InitRule(new B2Rule());
        new B2AIUtil(null); // fills the straight tables that B2RuleUtil reads
    }

    // "3C 4D 10H AS 2S": number then suit letter (C, D, H, S).
    internal static List<CardVo> Cards(string text)
    {
        return text.Split(' ').Select(t =>
        {
            string n = t.Substring(0, t.Length - 1);
            enCardNum num = n == "A" ? enCardNum.enA : n == "J" ? enCardNum.enJ : n == "Q" ? enCardNum.enQ
                : n == "K" ? enCardNum.enK : (enCardNum)int.Parse(n);
            enCardColor color = "CDHS".IndexOf(t[t.Length - 1]) + enCardColor.Clubs;
            return new CardVo(num, color);
        }).ToList();
    }

    static B2CardSuit Suit(string text)
    {
        return B2RuleUtil.GetCardSuit(new CardListVo(Cards(text)));
    }

    static enCardCompare Compare(string play, string last)
    {
        return new B2Rule().CompareCard(new CardListVo(Cards(play)), new CardListVo(Cards(last)));
    }

    [Fact]
    public void HandsAreClassifiedAsTheRulesSay()
    {
        Assert.Equal(enB2Rule.Single, Suit("7H").Rule);
        Assert.Equal(enB2Rule.Pair, Suit("9C 9S").Rule);
        Assert.Equal(enB2Rule.Straight, Suit("3C 4D 5H 6S 7C").Rule);
        Assert.Equal(enB2Rule.Straight, Suit("AC 2D 3H 4S 5C").Rule);
        Assert.Equal(enB2Rule.StraightFlush, Suit("9H 10H JH QH KH").Rule);
        Assert.Equal(enB2Rule.Gourd, Suit("8C 8D 8H KS KC").Rule);
        Assert.Equal(enB2Rule.FourWithSingle, Suit("5C 5D 5H 5S 9C").Rule);
        Assert.Null(Suit("JC QD KH AS 2C"));   // no wrap-around straight
        Assert.Null(Suit("4C 4D 4H"));         // three cards make no hand
        Assert.Null(Suit("3H 7H 9H JH KH"));   // a flush that is no straight
    }

    [Fact]
    public void PlaysAreComparedByNumberThenSuitAndByType()
    {
        Assert.Equal(enCardCompare.enGreater, Compare("2S", "2H"));
        Assert.Equal(enCardCompare.enLess, Compare("2H", "2S"));
        Assert.Equal(enCardCompare.enGreater, Compare("3C 3S", "3D 3H"));
        Assert.Equal(enCardCompare.enGreater, Compare("2C 3D 4H 5S 6C", "10C JD QH KS AC"));
        Assert.Equal(enCardCompare.enLess, Compare("AC 2D 3H 4S 5C", "3C 4D 5H 6S 7D"));
        Assert.Equal(enCardCompare.enGreater, Compare("5C 5D 5H 5S 3C", "8C 8D 8H KS KC"));
        Assert.Equal(enCardCompare.enGreater, Compare("3D 4D 5D 6D 7D", "5C 5D 5H 5S 9C"));
        Assert.Equal(enCardCompare.enLess, Compare("8C 8D 8H KS KC", "3C 4D 5H 6S 7D"));
        Assert.Equal(enCardCompare.enLess, Compare("9C 9D", "9H"));
    }

    [Fact]
    public void TheFirstPlayMustHoldTheThreeOfClubs()
    {
        B2Rule rule = new B2Rule();
        Assert.True(rule.FirstHandValid(Cards("3C 3H")).Valid);
        Assert.False(rule.FirstHandValid(Cards("3D 3H")).Valid);
        Assert.False(rule.NewHandValid(Cards("3D 5H"), null).Valid);
        Assert.True(rule.FollowHandValid(Cards("KC KD"), new CardListVo(Cards("QS QH"))).Valid);
    }
}
