/*
 * Static lookups that turn card suits and ranks into sprite names, text colours and game-object
 * names. Each mapping stands alone, and unknown enum values give an empty string or black;
 * GetBigColorImgName uses ColorIsBlack to pick the face-card art.
 */
using System;
using UnityEngine;

public class CardViewUtil
{
    /// <summary>
    /// Format pattern of suit then rank; GetCardName builds the same pattern with its own literal
    /// and lowercases it.
    /// </summary>
    public static string CardGoName = "card_{0}_{1}";

    /// <summary>
    /// Small suit icon per suit; a value outside the four suits gives an empty name.
    /// </summary>
    public static string GetSmallColorImgName(enCardColor c)
    {
        switch (c)
        {
            case enCardColor.Clubs:
                return "pk_fc_1_1";
            case enCardColor.Diamonds:
                return "pk_fc_2_2";
            case enCardColor.Hearts:
                return "pk_fc_3_3";
            case enCardColor.Spades:
                return "pk_fc_4_4";
            default:
                return string.Empty;
        }
    }

    public static string GetBigColorImgName(CardVo card)
    {
        // Jack, Queen and King use black or red art chosen by suit, e.g. Queen of Hearts gives
        // poker_color_red_Q; every other rank falls through to the suit art.
        if (card.Num == enCardNum.enJ)
        {
            if (ColorIsBlack(card.Color))
                return "poker_color_black_J";
            return "poker_color_red_J";
        }
        else if (card.Num == enCardNum.enQ)
        {
            if (ColorIsBlack(card.Color))
                return "poker_color_black_Q";
            return "poker_color_red_Q";
        }
        else if (card.Num == enCardNum.enK)
        {
            if (ColorIsBlack(card.Color))
                return "poker_color_black_K";
            return "poker_color_red_K";
        }

        switch (card.Color)
        {
            case enCardColor.Clubs:
                return "poker_color_clubs";
            case enCardColor.Diamonds:
                return "poker_color_diamonds";
            case enCardColor.Hearts:
                return "poker_color_hearts";
            case enCardColor.Spades:
                return "poker_color_spades";
            default:
                return string.Empty;
        }  
    }

    public static string GetImgNameByNum(enCardNum num)
    {
        switch(num)
        {            
            case enCardNum.en2:
                return "poker_card_2";
            case enCardNum.en3:
                return "poker_card_3";
            case enCardNum.en4:
                return "poker_card_4";
            case enCardNum.en5:
                return "poker_card_5";
            case enCardNum.en6:
                return "poker_card_6";
            case enCardNum.en7:
                return "poker_card_7";
            case enCardNum.en8:
                return "poker_card_8";
            case enCardNum.en9:
                return "poker_card_9";
            case enCardNum.en10:
                return "poker_card_10";
            case enCardNum.enJ:
                return "poker_card_J";
            case enCardNum.enQ:
                return "poker_card_Q";
            case enCardNum.enK:
                return "poker_card_K";
            case enCardNum.enA:
                return "poker_card_A";
            // Unlisted ranks are logged and produce an empty name rather than an exception.
            default:
                {
                    Debug.LogFormat("Invalid card2img, card num = {0}", num);
                    return string.Empty;
                }
        }       

    }

    public static Color GetColorValueByColor(enCardColor c)
    {
        switch(c)
        {
            case enCardColor.Clubs:
            case enCardColor.Spades:
                return Color.black;
            case enCardColor.Diamonds:
            case enCardColor.Hearts:
                // Red suits get a dark red of 160/255, about 0.63 in the red channel, instead of
                // pure red.
                return new Color(160.0f / 255.0f, 0.0f, 0.0f);                
            default:
                return Color.black;
        }             
    }    

    public static string GetCardName(CardVo vo)
    {
        // Takes the text after the first dash in the card's string form, so that form must contain
        // a dash; for a string form like x-Q and the suit Hearts, the result is card_hearts_q.
        string num = vo.ToString().Split('-')[1];
        return string.Format("card_{0}_{1}", vo.Color, num).ToLower();
    }

    static bool ColorIsBlack(enCardColor color)
    {
        if (color == enCardColor.Clubs || color == enCardColor.Spades)
            return true;
        return false;
    }
}
