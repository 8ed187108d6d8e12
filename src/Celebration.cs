/// <summary>
/// Something that can play a celebration animation.
/// </summary>
public interface Celebration
{
    void PlayAnimation(string _Animation);
}
