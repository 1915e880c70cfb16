// Stand-in for the runtime that loads the screen: the controls that a screen's document holds.
using System;
using System.Collections.Generic;

namespace Graphics.Objects.ScriptObjects
{
    public interface IComboBox : IDisposable
    {
        void InsertItem(string item);
        int SelectedIndex { get; set; }
        string SelectedText { get; }
    }

    public interface ITextBox : IDisposable
    {
        string Text { get; set; }
    }

    public interface ILabel : IDisposable
    {
        string Text { get; set; }
    }

    public interface IButton : IDisposable
    {
    }

    public interface IBitmap : IDisposable
    {
    }

    /// <summary>
    /// A control that records that it was disposed.
    /// </summary>
    public abstract class ScriptObject : IDisposable
    {
        public bool Disposed { get; private set; }

        public void Dispose()
        {
            Disposed = true;
        }
    }

    public class ComboBox : ScriptObject, IComboBox
    {
        public List<string> Items { get; } = new List<string>();
        public int SelectedIndex { get; set; } = -1;

        public void InsertItem(string item)
        {
            Items.Add(item);
        }

        /// <summary>
        /// The selected item's text, "" when nothing is selected.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : "";
            }
        }
    }

    public class TextBox : ScriptObject, ITextBox
    {
        public string Text { get; set; } = "";
    }

    public class Label : ScriptObject, ILabel
    {
        public string Text { get; set; } = "";
    }

    public class Button : ScriptObject, IButton
    {
    }

    public class Bitmap : ScriptObject, IBitmap
    {
    }
}
