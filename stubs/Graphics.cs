// Stand-in for the runtime that loads the screen: the screen's window and document.
using System.Collections.Generic;

namespace Graphics
{
    public interface IGWindow
    {
        double Width { get; set; }
        double Height { get; set; }
        double Left { get; set; }
        double Top { get; set; }
        string Title { get; set; }
        void Maximize();
        void Minimize();
        void Restore();
        void Close();
        void Print(string title);
    }

    public interface IGDocumentWrapper
    {
        IGWindow getWindow();
        object getScriptGraphicObjectByName(string name);
    }

    /// <summary>
    /// A window that keeps its properties and records the last thing it was asked to do.
    /// </summary>
    public class GWindow : IGWindow
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public string Title { get; set; }
        public string LastAction { get; private set; }

        public void Maximize()
        {
            LastAction = "Maximize";
        }

        public void Minimize()
        {
            LastAction = "Minimize";
        }

        public void Restore()
        {
            LastAction = "Restore";
        }

        public void Close()
        {
            LastAction = "Close";
        }

        public void Print(string title)
        {
            LastAction = "Print " + title;
        }
    }

    /// <summary>
    /// A document that holds a window and a table of named objects.
    /// </summary>
    public class GDocumentWrapper : IGDocumentWrapper
    {
        readonly IGWindow m_Window;

        public GDocumentWrapper(IGWindow window)
        {
            m_Window = window;
        }

        public Dictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public IGWindow getWindow()
        {
            return m_Window;
        }

        /// <summary>
        /// The object of that name, or null.
        /// </summary>
        public object getScriptGraphicObjectByName(string name)
        {
            return Objects.TryGetValue(name, out object graphicObject) ? graphicObject : null;
        }
    }
}
