/// <summary>
/// Nine members take implicit values 0 through 8 in declared order, so reordering them changes
/// their numbers.
/// </summary>
public enum CelebrationAnim
{
    Sad,
    Idle,

    Victory,
    Chicken,
    HipHop,
    Robot,
    Thriller,
    Wave,
    Jump
}
