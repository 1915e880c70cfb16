// Stand-in for the runtime that loads the screen: its script value.
namespace Kernel.Function
{
    /// <summary>
    /// A script value, held as its text.
    /// </summary>
    public class ScriptVar
    {
        readonly string m_Text;

        public ScriptVar(string text)
        {
            m_Text = text;
        }

        public static implicit operator ScriptVar(string text)
        {
            return new ScriptVar(text);
        }

        /// <summary>
        /// Joins the two values' text.
        /// </summary>
        public static ScriptVar operator +(ScriptVar left, ScriptVar right)
        {
            return new ScriptVar(left.m_Text + right.m_Text);
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
