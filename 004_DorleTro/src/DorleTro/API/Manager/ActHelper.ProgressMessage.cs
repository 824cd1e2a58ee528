/*
 * Declares the callback signature for reporting progress as one text message.
 */
#region Using Directives

#endregion

namespace DorleTro.API.Manager {
    public sealed partial class ActHelper {
        public delegate void ProgressMessageEventHandler(string text);
    }
}
