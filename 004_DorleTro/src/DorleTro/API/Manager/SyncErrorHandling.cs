/*
 * Two options: Continue is 0, so also the default value, and Break is 1.
 */
namespace DorleTro.API.Manager
{
    public enum SyncErrorHandling
    {
        Continue,
        Break
    }
}
