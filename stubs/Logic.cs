// Stand-in for the runtime that loads the screen: the logic types that it hands to and calls on a
// screen logic.
namespace Kernel.Logic
{
    /// <summary>
    /// The sender that the host passes to the screen's handlers.
    /// </summary>
    public interface ILogicalUnit
    {
    }

    public delegate void ScreenTagChangingHandler(string screenTag);

    public delegate void ScreenTagChangedHandler(string screenTag);

    /// <summary>
    /// What the host calls on a screen logic.
    /// </summary>
    public interface IDocumentLogic
    {
        Graphics.IGDocumentWrapper Document { set; }
        void setScreenTag(string varName, Tag.ScriptTagWrapper tag);
        Tag.ScriptTagWrapper getScreenTag(string varName);
        object getScreenTagValue(string screenTagExpr);
        void RegisterOnScreenTagChanging(ScreenTagChangingHandler handler);
        void UnregisterOnScreenTagChanging(ScreenTagChangingHandler handler);
        void RegisterOnScreenTagChanged(ScreenTagChangedHandler handler);
        void UnregisterOnScreenTagChanged(ScreenTagChangedHandler handler);
    }
}
