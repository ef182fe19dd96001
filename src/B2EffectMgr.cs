/*
 * Maps a hand's rule to one static handler per hand type through the switch in Play. Every handler
 * is static, so no state is shared between calls.
 */
using UnityEngine;

///
/// 牌面特效播放
public class B2EffectMgr
{
    public static void Play(enB2Rule rule)
    {
        // Pass, and any rule without a case, falls through the switch without calling a handler.
        switch(rule)
        {
            case enB2Rule.Single:
            Single();
            break;
            case enB2Rule.Pair:
            Pair();
            break;
            case enB2Rule.Straight:
            Straight();
            break;
            case enB2Rule.Gourd:
            Gourd();
            break;
            case enB2Rule.FourWithSingle:
            FourWithSingle();
            break;
            case enB2Rule.StraightFlush:
            StraightFlush();
            break;
        }
    }

    public static void Single()
    {

    }

    public static void Pair()
    {

    }

    public static void Three()
    {

    }

    public static void Straight()
    {

    }

    public static void Gourd()
    {

    }

    public static void FourWithSingle()
    {

    }

    public static void StraightFlush()
    {

    }
}
