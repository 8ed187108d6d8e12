/// <summary>
/// The game's own debug options.
/// </summary>
public partial class SROptions
{
    private bool m_DisplayNames = true;

    /// <summary> Names over the players. </summary>
    public bool DisplayNames
    {
        get { return m_DisplayNames; }
        set { m_DisplayNames = value; }
    }
}
