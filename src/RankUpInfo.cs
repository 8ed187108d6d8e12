/// <summary>
/// What a gain of XP did: the rank before, the rank after and how many ranks were crossed.
/// </summary>
public struct RankUpInfo
{
    public int NbXPEarn;
    public int NbRankUp;
    public RankingInfo Current;
    public RankingInfo Final;
}
