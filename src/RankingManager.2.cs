/*
 * Defines serializable per-rank settings (XP, visuals, opponent difficulty range) and a
 * RankingInfo snapshot whose progress is Xp divided by XpToReach.
 */
using UnityEngine;

[System.Serializable]
public class Rank
{
    [Header("Rank Infos")]
    public string m_RankName;
    public Sprite m_RankVisual;
    public int m_XP;
    public Color m_RankColor;


    [Header("Rank Opponent Difficulty")]
    public int m_MinDifficulty;
    public int m_MaxDifficulty;
}

public struct RankingInfo
{
    public string RankName;
    public int Rank;
    public int ChampionLevel;
    public int Xp;
    public int XpToReach;

    public Sprite SpriteRank;
    public Color RankColor;

    public float Progress {
        // Float division, so 50 of 200 gives 0.25; a zero XpToReach yields infinity or NaN.
        get { return (float)Xp / (float)XpToReach;}
    }
}
