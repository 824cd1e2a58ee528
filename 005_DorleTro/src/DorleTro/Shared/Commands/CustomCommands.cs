/*
 * Custom command codes, with None as zero and RunNow fixed at 129.
 */
namespace DorleTro.Shared.Commands
{
    public enum CustomCommands 
    {
        None = 0,
        RunNow = 129
    }
}
