// Stand-in for SRDebugger's options object; the game's own options are in its partial part in src/.
public partial class SROptions
{
    public static SROptions Current { get; } = new SROptions();
}
